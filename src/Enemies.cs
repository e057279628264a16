/*
 * Drives one monster from setup to death. Awake loads the item table and the saved enemy data. It
 * then either rolls fresh stats and loot by the species after the '|' in the tag, or copies the
 * save entry whose PrefabName matches this object's name. Start finds the detection zone and the
 * Rigidbody2D that chasing and knockback use. Dead spawns the loot, removes the monster from the
 * Enemies_all asset and destroys it.
 */
using Assets;
using Assets.RandomHelp;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Characters.Enemy;
using Assets.Characters.Enemy.ScriptsEnemy;
using Assets.Characters.Player;
using Random = System.Random;

public class Enemies : MonoBehaviour, IObjectSpecificationsMonster
{
    // для Json и данные имени монстров
    private string prefabName;

    // One generator for all monsters, so those that wake in the same frame roll differently.
    private static readonly Random random = new Random();

    [Header("Позиция")]
    [SerializeField] private Vector3 position;

    // имя и назвыание файла
    [Header("Имя")]
    [SerializeField] private string name;
    [Header("Характеристики")]
    [Header("Атака")]
    [SerializeField] private float attack;
    [Header("Защита")]
    [SerializeField] private float defense;
    [Header("Здоровье")]
    [SerializeField] private float health;
    [Header("Максимальное здоровье")]
    [SerializeField] private float healthMax;
    [Header("Скорость")]
    [SerializeField] private float speed;
    [Header("Интеллект")]
    [SerializeField] private float intellect;
    [Header("Удача")]
    [SerializeField] private float lucky;
    [Header("Коэффициент(0)")]
    [SerializeField] private float ratio;
    [Header("Опыта сколько дает")]
    [SerializeField] private int exp;
    [Header("Откат")]
    [SerializeField] private int rollback;

    private float knockBackForce = 2f;
    [Header("Является ли монстр боссом")]
    [SerializeField] private bool isBoss;

    /// <summary>
    /// Holds every ItemInfo under Resources/Item. Loot entries refer to items by their index in
    /// this array, so a saved index finds the same item only while the loaded order stays the same.
    /// </summary>
    private ItemInfo[] item;

    private DetectionZoneMonster detectionZoneMonster;
    private Rigidbody2D rb;

    private List<string> nameList = new List<string>()
    {
        "Генадий", "Романович", "Розалита", "Крошка Папаня", "Семен", "Ерема"
    };

    /// <summary>
    /// itemCount holds the loot to spawn on death, and itemCountData holds the same loot as (item
    /// index, count) pairs for saving; both are filled together.
    /// </summary>
    [SerializeField] private List<EnemiesItemWorld> itemCount = new List<EnemiesItemWorld>();
    public List<(int, int)> itemCountData = new List<(int, int)>();

    public bool IsBoss { get { return isBoss; } }


    private void Awake()
    {
        item = Resources.LoadAll<ItemInfo>("Item");

        // перевел в Awake, при создание фабрики
        itemCount.Clear();
        itemCountData.Clear();
        Position = transform.position;
        // PrefabName is the key that matches this monster to its save entry, and to its
        // Enemies_all entry on death.
        PrefabName = gameObject.name;

        DataEnemySerialized data = BinarySerializer.DeserializeEnemy();

        // An empty save means the stats are rolled. A tag of Enemy|Slime picks the slime branch,
        // an unlisted species keeps the Inspector values, and a tag with no '|' throws
        // IndexOutOfRangeException.
        if (data.EnemiesAll.Count == 0)
        {
            string nameCharacter = tag.Split('|')[1];
            switch (nameCharacter)
            {
                case "Slime":
                    SetSlimeCharacter();
                    break;
                case "Ghost":
                    SetGhostCharacter();
                    break;
            }
        }
        else
        {
            var dataEnemy = data.EnemiesAll.FirstOrDefault(x => x.PrefabName == gameObject.name);
            // When saves exist but none has this name, Awake stops here, so the health bar is
            // never set by OnHit(0).
            if (dataEnemy == null)
            {
                Debug.LogWarning("Что-то пошло не так при сохранение данных о монстре! Enemies");
                return;
            }
            SetCharacter(dataEnemy);
        }

        // Bosses get 20% more attack, speed and intellect, e.g. attack 1.0 becomes 1.2; only the
        // rolled stats, as the save already holds them boosted.
        if (IsBoss && data.EnemiesAll.Count == 0)
        {
            attack = attack * 1.2f;
            speed = speed * 1.2f;
            intellect = intellect * 1.2f;
        }

        // создаю стартовый hp
        OnHit(0);
    }
    

    private void Start()
    {
        detectionZoneMonster = GetComponentInChildren<DetectionZoneMonster>();
        rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        // The monster only moves while the zone tracks the player. The push is the unit direction
        // times speed × 1000 × Time.deltaTime, which inside FixedUpdate is the fixed step: speed
        // 0.2 with a 0.02 s step gives a force of 4 each step.
        Collider2D playerCollider = detectionZoneMonster.GetDetectedObject();
        if (playerCollider != null)
        {
            Vector3 directionOfPlayer = (playerCollider.transform.position - transform.position).normalized;
            rb.AddForce(directionOfPlayer * speed * 1000 * Time.deltaTime);
        }

    }

    private void OnCollisionStay2D(Collision2D col)
    {
        // Damage repeats on every physics step the contact lasts, each time with the monster's
        // current Attack.
        if (col.collider.tag != "Player")
        {
            return;
        }

        var playerDamage = col.collider.GetComponent<IDamageble>();
        if (playerDamage != null)
        {
            // Knockback points from the monster to the player and has length knockBackForce, which
            // is 2.
            Vector2 knockback = (col.transform.position - transform.position).normalized * knockBackForce;
            playerDamage.OnHit(Attack, knockback);
        }
    }

    #region Реализация интерфейса IObjectSpecificationsMonster
    public string PrefabName { get { return prefabName; } set { prefabName = value; } }

    public Vector3 Position { get { return position; } set { position = value; } }

    public string Name { get { return name; } set { name = value; } }
    public float Attack { get { return attack; } set { attack = value; } }

    public float Defense { get { return defense; } set { defense = value; } }
    /// <summary>
    /// Any drop in value fires the Hit trigger, and zero or below disables the BoxCollider2D and
    /// sets IsDead. A value equal to the old one fires no Hit, so OnHit(0) only re-checks death.
    /// </summary>
    public float Health
    {
        get { return health; }
        set
        {
            var animator = GetComponent<Animator>();
            if (value < health)
            {
                animator.SetTrigger("Hit");
            }
            health = value;

            if (health <= 0)
            {
                var boxCol = GetComponent<BoxCollider2D>();
                boxCol.enabled = false;
                animator.SetBool("IsDead", true);
                Debug.Log("Animation IsDead");
            }
        }
    }

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    public float Intellect { get { return intellect; } set { intellect = value; } }

    public float Lucky
    {
        get { return lucky; }
        set { lucky = value; }
    }

    public float HealthMax { get { return healthMax; } set { healthMax = value; } }

    public int Exp { get { return exp; } set { exp = value; } }

    /// <summary>
    /// The value is stored rounded to two decimals, e.g. 0.456 becomes 0.46.
    /// </summary>
    public float Ratio { get { return ratio; } set { ratio = (float)Math.Round(value, 2); } }

    public int Rollback { get { return rollback; } set { rollback = value; } }

    public List<EnemiesItemWorld> GetItemCountWorldSpawn()
    {
        return itemCount;
    }
    #endregion



    #region Характеристики
    /// <summary>
    /// Moves the object to the saved position and sets every stat through its property, so a saved
    /// Health at or below zero marks the monster dead at once.
    /// </summary>
    public void SetCharacter(DataEnemySerialized.DataEnemy dataEnemy)
    {
        Position = new Vector3(dataEnemy.X, dataEnemy.Y, dataEnemy.Z);
        transform.position = Position;

        Name = dataEnemy.Name;
        Attack = dataEnemy.Attack;
        Defense = dataEnemy.Defense;
        Health = dataEnemy.Health;
        HealthMax = dataEnemy.HealthMax;
        Speed = dataEnemy.Speed;
        Intellect = dataEnemy.Intellect;
        Lucky = dataEnemy.Lucky;
        Exp = dataEnemy.Exp;
        Ratio = dataEnemy.Ratio;
        Rollback = dataEnemy.Rollback;

        // каждый элемент обхединить в коллекцию EnemiesItemWorld
        foreach (var itemByData in dataEnemy.ItemCountData)
        {
            // Each saved pair is (index into item, count); an index at or past item.Length throws.
            itemCount.Add(new EnemiesItemWorld(item[itemByData.Item1], itemByData.Item2));
            itemCountData.Add(itemByData);
        }
    }
    #endregion


    #region Создание слизи
    public void SetSlimeCharacter()
    {
        Name = nameList[random.Next(0, nameList.Count)] + "(Слизь)";
        // After rounding, attack falls in 0.2 to 0.8 and defense in 0.01 to 0.05; a roll of 0.5
        // gives attack 0.5 × 0.6 + 0.2 = 0.5.
        Attack = (float)Math.Round((random.NextDouble() * 0.6 + 0.2), 2);
        Defense = (float)Math.Round((random.NextDouble() * 0.04 + 0.01), 2);
        Health = 60;
        HealthMax = 60;
        Speed = 0.2f;
        Intellect = 0.2f;
        Lucky = 2;

        // получаем опыта от 10 до 20
        Exp = random.Next(10, 20);

        // Loot is also written to itemCountData as index and count pairs, for the save.
        if (Randoms.Probability(60))
        {
            // Upper bounds here are exclusive: experience is 10 to 19, the first drop is 1 to 4 of
            // item 1 and the second is 1 to 2 of item 2.
            var count = random.Next(1, 5);
            itemCount.Add(new EnemiesItemWorld(item[1], count));
            itemCountData.Add((1, count));
        }

        if (Randoms.Probability(10))
        {
            var count = random.Next(1, 3);
            itemCount.Add(new EnemiesItemWorld(item[2], count));
            itemCountData.Add((2, count));
        }

        if (Randoms.Probability(10))
        {
            itemCount.Add(new EnemiesItemWorld(item[5], 1));
            itemCountData.Add((5, 1));
        }
    }
    #endregion


    #region  Создание призрака
    public void SetGhostCharacter()
    {
        // Ghost rolls give attack 1.0 to 1.6, defense 0.1 to 0.2 and experience 300 to 599.
        Name = nameList[random.Next(0, nameList.Count)] + "(Призрак)";
        // Ghosts set fields directly, so no Hit animation fires.
        attack = (float)Math.Round((random.NextDouble() * 0.6 + 1), 2);
        defense = (float)Math.Round((random.NextDouble() * 0.1 + 0.1), 2);
        health = 100;
        healthMax = 100;
        speed = 1.5f;
        intellect = 1.6f;
        lucky = 10;

        exp = random.Next(300, 600);

        // Probability(100) is always expected to drop; random.Next(5, 10) gives 5 to 9.
        if (Randoms.Probability(100))
        {
            var count = random.Next(5, 10);
            itemCount.Add(new EnemiesItemWorld(item[1], count));
            itemCountData.Add((1, count));
        }

        if (Randoms.Probability(50))
        {
            // random.Next(3, 5) gives 3 or 4.
            var count = random.Next(3, 5);
            itemCount.Add(new EnemiesItemWorld(item[2], count));
            itemCountData.Add((2, count));
        }

        if (Randoms.Probability(30))
        {
            itemCount.Add(new EnemiesItemWorld(item[5], 1));
            itemCountData.Add((5, 1));
        }

        if (Randoms.Probability(30))
        {
            itemCount.Add(new EnemiesItemWorld(item[4], 1));
            itemCountData.Add((4, 1));
        }

        if (Randoms.Probability(1))
        {
            itemCount.Add(new EnemiesItemWorld(item[3], 1));
            itemCountData.Add((3, 1));
        }
    }
    #endregion


    #region Удар
    /// <summary>
    /// Damage goes through the Health setter. The bar is the Image on the child Canvas/Strip,
    /// filled to Health / HealthMax, e.g. 45 of 60 gives 0.75; without that child only health
    /// changes.
    /// </summary>
    public void OnHit(float damage)
    {
        // получение урона
        Health -= damage;


        // отображение hp
        var healthBar = transform?.Find("Canvas")?.Find("Strip")?.GetComponent<Image>();
        if (healthBar == null)
        {
            return;
        }

        healthBar.fillAmount = Health / HealthMax;
    }

    public void OnHit(float damage, Vector2 knockback)
    {
        // Bosses ignore this overload completely and take neither knockback nor damage; the
        // one-argument OnHit still damages them.
        if (IsBoss)
        {
            return;
        }
        Debug.Log("Ударил и отбросил монстра!");
        rb.AddForce(knockback, ForceMode2D.Impulse);
        OnHit(damage);
    }
    #endregion

    #region Смерть
    /// <summary>
    /// Loot is spawned at the monster's position, then its entry is removed from Enemies_all and
    /// recorded as defeated, and finally the object is destroyed.
    /// </summary>
    public void Dead()
    {
        Loot();
        DeadMonsterIsAll();
        Destroy(gameObject);
    }

    private void DeadMonsterIsAll()
    {
        // Removes the first Enemies_all entry whose name equals PrefabName and adds that name to
        // PlayerCharacter.EnemyDefeated. Returning straight after Remove ends the foreach before
        // the changed list is enumerated again. With no match, nothing is recorded.
        var enemiesAll = Resources.Load<EnemyInfo>("Enemies/Enemies_all");
        foreach (var enemy in enemiesAll.Enemies)
        {
            if (enemy.name == prefabName)
            {
                enemiesAll.Enemies.Remove(enemy);
                PlayerCharacter.EnemyDefeated.Add(prefabName);
                return;
            }
        }
    }

    /// <summary>
    /// For each loot entry, ItemWorld and Count are walked together, index i of one pairing with
    /// index i of the other, and each pair is spawned at the monster's position.
    /// </summary>
    public void Loot()
    {
        foreach (var item in itemCount)
        {
            for (int i = 0; i < item.ItemWorld.Count(); i++)
            {
                ItemWorld.SpawnItemWorld(transform.position, item.ItemWorld[i], item.Count[i]);
            }
        }
    }
    #endregion
}
