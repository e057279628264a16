/*
 * Moves a 2D rigidbody from raw input on each physics step and drives the animator parameters and
 * sprite flip from the input direction. When blocked, it retries each axis alone so the player
 * slides along walls. Health, speed and level rewards live in the static PlayerCharacter and
 * related static counters, so they outlast this object. Skill unlocks and level changes arrive as
 * events, and the level-up flash is then run from FixedUpdate. Sword attacks are passed on to
 * SwordAttack.
 */
using Assets.Characters.Enemy;
using Assets.Characters.Player;
using Assets.Characters.Player.Magic;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour, IDamageble
{
    /// <summary>
    /// Speed for each level index; Start replaces any inspector value with eight entries.
    /// </summary>
    public float[] speedUp;
    public float collisionOffset = 0.5f; //Смещение столкновения, чтобы не уолять в текстуры
    public Animator animator;
    Vector2 direction; //Положение(вперёд, назад)
    Rigidbody2D rb;
    SpriteRenderer spriteRenderer;
    public int PositionAnimation; //0-горизонталь: Направо-налево; 1-горизонталь: вверх; 2-горизонталь: вниз;
    /// <summary>
    /// Animator playback speed; for raw key input it equals PlayerCharacter.Speed both straight and
    /// diagonally.
    /// </summary>
    public float AnimationSpeed;
    public ContactFilter2D movementFilter; //Боксы столкновения
    public List<RaycastHit2D> castCollisions = new List<RaycastHit2D>(); //Проверка смещения игрока в другие объекты(Влететь в стенку)
    public Material materialBase;
    public Material materialLevelUp;
    /// <summary>
    /// Seconds the level-up flash has lasted; reset to zero once it passes timeLevelUpMax.
    /// </summary>
    public float timeLevelUp;
    public float timeLevelUpMax;
    public bool isLevelUp;
    public LevelAnimation levelAnimation;
    private PlayerSkills skills;
    [SerializeField]
    private SwordAttack swordAttack;
    public int GetPositionAnimation()
    { return PositionAnimation; }
    private void Start()
    {
        speedUp = new float[] { 1f, 1.02f, 1.05f, 1.07f, 1.12f, 1.25f, 1.29f, 1.35f };
        rb = GetComponent<Rigidbody2D>();
        rb.freezeRotation = true;
        spriteRenderer = GetComponent<SpriteRenderer>();
        timeLevelUp = 0;
        timeLevelUpMax = 1f;
        
        // Skills belong to this controller and are handed to the skill trees through
        // GetPlayerSkills.
        skills = new PlayerSkills();
        skills.OnSkillUnlocked += Skills_OnSkillUnlocked;
    }

    /// <summary>
    /// Only the two max-HP skills act here; each raises HealthMax and refills Health to it, so
    /// MaxHP_1 on a max of 100 gives 150 of 150. Other skill types change nothing here.
    /// </summary>
    private void Skills_OnSkillUnlocked(object sender, PlayerSkills.OnSkillUnlockedEventArgs e)
    {
        switch (e.skillType)
        {
            case PlayerSkills.SkillType.MaxHP_1:
                PlayerCharacter.HealthMax += 50;
                PlayerCharacter.Health = PlayerCharacter.HealthMax;
                break;
            case PlayerSkills.SkillType.MaxHP_2:
                PlayerCharacter.HealthMax += 100;
                PlayerCharacter.Health = PlayerCharacter.HealthMax;
                break;
        }
    }
    private void FixedUpdate()
    {
        // For keys the raw axes are exactly -1, 0 or 1, which the exact cases in
        // AnimationDirection rely on.
        direction.x = Input.GetAxisRaw("Horizontal");
        direction.y = Input.GetAxisRaw("Vertical");

        // Trying the full vector first, then each axis alone, lets the player slide: pressing
        // right and up against a wall above still moves right.
        bool isMoved = TryMove(direction);
        if (!isMoved)
        {
            isMoved = TryMove(new Vector2(direction.x, 0));
        }

        if (!isMoved)
        {
            isMoved = TryMove(new Vector2(0, direction.y));
        }
        Animation(isMoved);
        if (isLevelUp)
        {
            Flash(materialLevelUp);
            // While flashing, speed is set from the table on every step, so level 3 gives 1.07;
            // levels past the table keep the current speed.
            if (levelAnimation.GetLevel() < speedUp.Length)
                PlayerCharacter.Speed = speedUp[levelAnimation.GetLevel()];
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so with timeLevelUpMax of
            // 1 the flash lasts about one second.
            timeLevelUp += Time.deltaTime;
            if (timeLevelUp > timeLevelUpMax)
            {
                isLevelUp = false;
                Flash(materialBase);
                timeLevelUp = 0;
                // Rewards are granted once per flash: three talent points and one skill point.
                PlayerTalants.CountTalant += 3;
                PlayerSkills.SkillsCount++;
            }
        }
    }
    public PlayerSkills GetPlayerSkills()
    { 
        return skills;
    }
    private bool TryMove(Vector2 direction)
    {
        if (direction != Vector2.zero)
        {
            // The cast reaches one step of travel plus collisionOffset, so the player stops that
            // far short of colliders that pass movementFilter.
            int count = rb.Cast(direction,
                movementFilter,
                castCollisions,
                PlayerCharacter.Speed * Time.fixedDeltaTime + collisionOffset);

            if (count == 0)
            {
                // The direction is normalized, so diagonal movement is no faster than movement
                // along one axis.
                rb.MovePosition(rb.position + direction.normalized * PlayerCharacter.Speed * Time.fixedDeltaTime);
                return true; 
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    private void Animation(bool isMoved)
    {
        AnimationDirection();
        // Diagonal input overrides the vertical pose from AnimationDirection with the side view.
        // Raw diagonal sqrMagnitude is 2, so subtracting 1 gives 1 * Speed, the same as a straight
        // move.
        if (direction.x != 0 && direction.y != 0)
        {
            PositionAnimation = 0;
            spriteRenderer.flipX = (direction.x == -1);
            AnimationSpeed = (direction.sqrMagnitude - 1) * PlayerCharacter.Speed;
        }
        else
        {
            AnimationSpeed = direction.sqrMagnitude * PlayerCharacter.Speed;
        }

        // With no input only Speed is zeroed, so X, Y and the pose keep the last facing.
        if (direction.x == 0 && direction.y == 0)
        {
            animator.SetFloat("Speed", 0);
        }
        else
        {
            animator.SetFloat("X", direction.x);
            animator.SetFloat("Y", direction.y);
            // A blocked move still faces the pressed direction but plays at zero speed.
            animator.SetFloat("Speed", (isMoved ? AnimationSpeed : 0));
            animator.SetInteger("WaitМode", PositionAnimation);
        }
    }
    private void AnimationDirection()
    {
        // Vertical input wins over horizontal. The x switch runs only when y is neither -1 nor 1,
        // and it leaves pose and flip unchanged when x is 0 as well.
        switch (direction.y)
        {
            case -1:
                PositionAnimation = 2;
                return;
            case 1:
                PositionAnimation = 1;
                return;
        }
        switch (direction.x)
        {
            case -1:
                PositionAnimation = 0;
                spriteRenderer.flipX = true;
                break;
            case 1:
                PositionAnimation = 0;
                spriteRenderer.flipX = false;
                break;
        }
    }
    public void SetLevelSystemAnimation(LevelAnimation levelAnimation)
    {
        this.levelAnimation = levelAnimation;
        // The event only raises isLevelUp; the flash, speed change and rewards happen in
        // FixedUpdate.
        levelAnimation.OnLevelChanged += LevelSystem_OnLevelChanged;
    }
    private void LevelSystem_OnLevelChanged(object sender, System.EventArgs e)
    {
        isLevelUp = true;
    }
    private void Flash(Material material)
    {
        spriteRenderer.material = material;
    }
    public void Dead()
    {
        // The scene switch completes on a later frame, so the health refill below still runs.
        SceneManager.LoadScene("House");
        PlayerCharacter.Health = PlayerCharacter.HealthMax;
    }
    /// <summary>
    /// Health forwards to the static PlayerCharacter, so damage carries across scenes and
    /// controller instances.
    /// </summary>
    public float Health { get => PlayerCharacter.Health; set => PlayerCharacter.Health = value; }
    public void OnHit(float damage, Vector2 knockback)
    {
        // The impulse is applied before the damage, so knockback still happens on a killing hit.
        rb.AddForce(knockback, ForceMode2D.Impulse);
        OnHit(damage);
    }
    public void OnHit(float damage)
    {
        Health -= damage;
        // At zero or less health the House scene is loaded and health is refilled.
        if (Health <= 0)
        {
            Dead();
        }
    }
    public void RemoveObject()
    {
        Destroy(gameObject);
    }
    public void Attack()
    {
        animator.SetTrigger("Attack");
    }
    public  void SwordAttack()
    {
        // Left or right comes from the sprite flip set by the last horizontal or diagonal input.
        if (spriteRenderer.flipX == true)
        {
            swordAttack.AttackLeft();
        }
        else
        {
            swordAttack.AttackRight();
        }
    }
    public void SwordAttackUp()
    {
        swordAttack.AttackUp();
    }
    public void SwordAttackDown()
    {
        swordAttack.AttackDown();
    }
    public void EndSwordAttack()
    {
        swordAttack.StopAttack();
    }
}
