using UnityEngine;

/// <summary>
/// Receives animation events and forwards them to the battle script.
/// </summary>
public class EnemyClass : MonoBehaviour
{
    // скрипт для битвы, вызывать в Aniamtion после конца анимации
    [Header("Скрипт: битва с монстром")]
    [SerializeField] private GameKeyboards gameKeyboards;

    //запускается в 6секунде монстра
    public void AttackPlayer()
    {
        gameKeyboards.IsAttackEnemyAnimationStart();
    }

    // запускается в конце монстра
    public void AttackPlayerEnd()
    {
        gameKeyboards.IsAttackEnemyAnimationEnd();
    }

    public void PerehodNaPlayer()
    {
        gameKeyboards.PerehodEnemy();
    }
}
