using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The battle with the monster kept in EnemyButtle. The hero strikes on a click, the monster answers,
/// turn by turn through the fighters' animation events, until one side has no health left.
/// </summary>
public class GameKeyboards : MonoBehaviour
{
    [Header("Аниматор игрока")]
    [SerializeField] private Animator animatorPlayer;
    [Header("Аниматор монстра")]
    [SerializeField] private Animator animatorEnemy;
    [Header("Слоты магии")]
    [SerializeField] private MagicSlot magicSlot;

    private EnemyButtle enemyButtle;
    private bool isAttackPlayer;

    private void Start()
    {
        enemyButtle = Resources.Load<EnemyButtle>("Enemies/Buttle/EnemyButtle");
        // Бой начинается с хода игрока
        SetTurnPlayer(true);
    }

    private void Update()
    {
        if (isAttackPlayer && Input.GetMouseButtonDown(0))
        {
            SetTurnPlayer(false);
            animatorPlayer.SetTrigger("Attack");
        }
    }

    private void SetTurnPlayer(bool isAttack)
    {
        isAttackPlayer = isAttack;
        magicSlot.isEnabledButtonMagic(isAttack);
    }

    /// <summary>
    /// Defence is the fraction of a blow that it blocks: 0.15 takes 15 % off.
    /// </summary>
    private static float Damage(float attack, float defense)
    {
        return attack * (1 - defense);
    }

    public void IsAttackPlayerAnimationStart()
    {
        Enemies enemy = enemyButtle.Enemies;
        enemy.OnHit(Damage(PlayerCharacter.Attack, enemy.Defense));
    }

    public void IsAttackPlayerAnimationEnd()
    {
        // Монстр повержен: он остаётся в EnemyButtle, и LoadingSceneGame отметит его побеждённым
        if (enemyButtle.Enemies.Health <= 0)
        {
            SceneManager.LoadScene("House");
        }
    }

    public void PerehodPlayer()
    {
        animatorEnemy.SetTrigger("Attack");
    }

    public void IsAttackEnemyAnimationStart()
    {
        PlayerCharacter.Health -= Damage(enemyButtle.Enemies.Attack, PlayerCharacter.Defense);
    }

    public void IsAttackEnemyAnimationEnd()
    {
        // Игрок повержен: конец как в PlayerController.Dead, а монстр не засчитывается и не остаётся на карте
        if (PlayerCharacter.Health <= 0)
        {
            Destroy(enemyButtle.Obj);
            enemyButtle.RemoveEnemies();
            SceneManager.LoadScene("House");
            PlayerCharacter.Health = PlayerCharacter.HealthMax;
        }
    }

    public void PerehodEnemy()
    {
        magicSlot.UpdateCallbackTime();
        SetTurnPlayer(true);
    }
}
