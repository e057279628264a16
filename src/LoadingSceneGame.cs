using Assets.Characters.Player;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Restores the saved hero into the static player classes, then rebuilds the enemy list from the
/// scene and removes defeated monsters before placing the player.
/// </summary>
public class LoadingSceneGame : MonoBehaviour
{
    /// <summary>
    /// Only objects on this layer are collected as monsters.
    /// </summary>
    private const int enemyLayer = 6;
    private EnemyInfo enemiesAll;
    private EnemyButtle enemiesButtle;
    /// <summary>
    /// Переключатель для сохранения монстра после боя если позиция игрока не ноль
    /// </summary>
    private bool isSaveDefeatedMonster;
    /// <summary>
    /// Kept after Awake so the restored save stays reachable.
    /// </summary>
    private DataPlayerSerializer dataPlayerSerializer;

    /// <summary>
    /// Copies every saved field into the static player state. It must run before the monster
    /// filtering, which reads EnemyDefeated and isSaveDefeatedMonster.
    /// </summary>
    private void InitLoadDataPlayer(DataPlayerSerializer dataPlayerSerializer)
    {
        // Данные о персонаже
        PlayerCharacter.PositionPlayer = new Vector3(dataPlayerSerializer.PositionX, dataPlayerSerializer.PositionY, dataPlayerSerializer.PositionZ);
        PlayerCharacter.Attack = dataPlayerSerializer.Attack;
        PlayerCharacter.Defense = dataPlayerSerializer.Defense;
        PlayerCharacter.Health = dataPlayerSerializer.Health;
        PlayerCharacter.HealthMax = dataPlayerSerializer.HealthMax;
        PlayerCharacter.Mana = dataPlayerSerializer.Mana;
        PlayerCharacter.ManaMax = dataPlayerSerializer.ManaMax;
        PlayerCharacter.Speed = dataPlayerSerializer.Speed;
        PlayerCharacter.Intellect = dataPlayerSerializer.Intellect;
        PlayerCharacter.Lucky = dataPlayerSerializer.Lucky;
        PlayerCharacter.Ratio = dataPlayerSerializer.Ratio;
        PlayerCharacter.Level = dataPlayerSerializer.Level;
        PlayerCharacter.Exp = dataPlayerSerializer.Exp;
        PlayerCharacter.Money = dataPlayerSerializer.Money;

        // Сохранение уровня инсты навыков
        PlayerTalants.CountTalant = dataPlayerSerializer.CountTalant;
        PlayerTalants.LvlAttack = dataPlayerSerializer.LvlAttack;
        PlayerTalants.LvlDefence = dataPlayerSerializer.LvlDefence;
        PlayerTalants.LvlSpeed = dataPlayerSerializer.LvlSpeed;
        PlayerTalants.LvlMana = dataPlayerSerializer.LvlMana;
        PlayerTalants.LvlIntellect = dataPlayerSerializer.LvlIntellect;
        PlayerTalants.LvlLucky = dataPlayerSerializer.LvlLucky;

        // Магии
        PlayerMagic.SetByMagicTypeDictionary(dataPlayerSerializer.ByMagicType);

        // Перки
        PlayerSkills.SkillsCount = dataPlayerSerializer.SkillsCount;
        // The skill count is set before the unlocked list is applied.
        PlayerSkills.SetUnlockedPlayer(dataPlayerSerializer.List);

        // Монстр
        PlayerCharacter.EnemyDefeated = dataPlayerSerializer.EnemyDefeated;

        // true, если позиция игрока больше чем (нуля) не сохранена на случай повторного запуска игры
        isSaveDefeatedMonster = PlayerCharacter.PositionPlayer != new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Order matters: load the save, collect monsters, filter the defeated ones, then move the
    /// player.
    /// </summary>
    private void Awake()
    {
        // 1. Первым делом мы переносим данные из сохранения будь то ноль или нет
        dataPlayerSerializer = BinarySerializer.DeserializePlayer();
        InitLoadDataPlayer(dataPlayerSerializer);

        // Загружаем ссылки из папки ресурсов
        enemiesAll = Resources.Load<EnemyInfo>("Enemies/Enemies_all");
        enemiesButtle = Resources.Load<EnemyButtle>("Enemies/Buttle/EnemyButtle");

        // 2. Получаем все монстры на сцене загружаем на всякий случай ссылки из папки разрешения были ли союзниками с игроком
        var objectAll = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        // The EnemyInfo asset outlives the scene, so its list is emptied before refilling to avoid
        // stale or duplicate entries.
        enemiesAll.Enemies.Clear();
        // 3. Загружаем все монстров с Layer - 6
        FullEnemyAll(objectAll);

        // 4. Если монстр был недавно повержен, отмечаем его как побеждённого
        if (!string.IsNullOrWhiteSpace(enemiesButtle.Enemies?.PrefabName))
        {
            // A non-empty prefab name in EnemyButtle means a fight has just ended.
            Debug.Log("Монстр повержен! " + enemiesButtle.Enemies.PrefabName);
            PlayerCharacter.EnemyDefeated.Add(enemiesButtle.Enemies.PrefabName);

            // Фильтруем всех поверженных монстров удаляем из списка
            foreach (var item in PlayerCharacter.EnemyDefeated.ToList())
            {
                for (var a = 0; a < enemiesAll.Enemies.Count; a++)
                {
                    if (enemiesAll.Enemies[a].name == item)
                    {
                        // The monster from the fight just ended is removed only when a saved
                        // position exists. Every other defeated monster is always removed.
                        if (item != enemiesButtle.Enemies.PrefabName || isSaveDefeatedMonster)
                        {
                            // Dead is called on the monster's Enemies component instead of
                            // destroying the object directly.
                            enemiesAll.Enemies[a].gameObject.GetComponent<Enemies>().Dead();
                            enemiesAll.Enemies.RemoveAt(a--);
                        }
                    }
                }
            }

        }
        else if (PlayerCharacter.EnemyDefeated.Count != 0)
        {
            // 5. Если просто сохранена игра загружаем монстров с Layer - 6 и удаляем заново
            foreach (var item in PlayerCharacter.EnemyDefeated)
            {
                for (var i = 0; i < enemiesAll.Enemies.Count; i++)
                {
                    if (item == enemiesAll.Enemies[i].name)
                    {
                        // With no fresh fight, defeated monsters are destroyed outright.
                        Destroy(enemiesAll.Enemies[i].gameObject);
                        enemiesAll.Enemies.RemoveAt(i--);
                    }
                }
            }
        }

        // Assumes exactly one object tagged Player is in the scene.
        var player = GameObject.FindGameObjectWithTag("Player");

        // 4(5). Перемещаем позицию Player если попал в контакт с монстром запоминая положение
        if (!isSaveDefeatedMonster)
        {
            // Если битва не произошла
            if (enemiesButtle.Enemies != null)
            {
                // Without a saved position, the player returns to the position EnemyButtle stored
                // at contact.
                var pos = enemiesButtle.Enemies.Position;
                player.transform.localPosition = pos;
                player.transform.position = pos;
            }
        }
        else
        {
            // Если была битва
            player.transform.position = PlayerCharacter.PositionPlayer;
        }

        // Reset so the flag does not carry into the next load.
        isSaveDefeatedMonster = false;
    }


    /// <summary>
    /// Adds every scene object on enemyLayer to enemiesAll. An empty array adds nothing.
    /// </summary>
    private void FullEnemyAll(GameObject[] objects)
    {
        for (var i = 0; i < objects.Length; i++)
        {
            if (objects[i].layer == enemyLayer)
                enemiesAll.Enemies.Add(objects[i]);
        }
    }
}
