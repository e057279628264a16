/*
 * Relays attack-start, attack-end and move-to-enemy calls from this object to its serialized
 * GameKeyboards component.
 */
using UnityEngine;

public class PlayerClass : MonoBehaviour
{
    [SerializeField]
    private GameKeyboards gameKeyboards;
    public void AttackMonster() => gameKeyboards.IsAttackPlayerAnimationStart();
    public void AttackMonsterEnd() => gameKeyboards.IsAttackPlayerAnimationEnd();
    public void PerehodNaEnemy()
    {
        gameKeyboards.PerehodPlayer();
    }
}
