/*
 * Checks the map scene that MapScene.Build assembles, driven through the Host test driver. Each
 * test builds the scene, sometimes changing objects in a callback before the scene runs. It then
 * feeds frames, physics steps, axes, keys and SendMessage calls to the components, and checks
 * positions, animator parameters, UI and save data. Saves go through BinarySerializer: a test
 * writes an enemy or player save before Build so the scene starts from it. Tests that quit
 * register the Menu scene first and read the save back afterwards. SavedSlime supplies the
 * one-enemy save that several tests share.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Characters.Player.Magic.Spell;
using Assets.Characters.Player;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The map scene as the example builds it: walking, the sword, monsters, loot, chest, trader and
/// hotkeys. Its hero comes from the save: with none, DataPlayerSerializer's defaults.
/// </summary>
public class MapTests : GameTest
{
    /// <summary>
    /// Builds an enemy save holding one slime at (2, 0.5) with 60 of 60 health and loot of item 1
    /// ×3 and item 5 ×1. Only attack varies, so a test can make the slime weak (0.5), set it to 1
    /// to compare against a boss roll, or make it strong enough (20) to take the hero from 30 to 10
    /// in one touch.
    /// </summary>
    private static DataEnemySerialized SavedSlime(float attack = 0.5f)
    {
        var saved = new DataEnemySerialized();
        saved.EnemiesAll.Add(new DataEnemySerialized.DataEnemy
        {
            PrefabName = "Slime", Name = "Семен(Слизь)", Attack = attack, Defense = 0.03f, Health = 60, HealthMax = 60,
            Speed = 0.2f, X = 2, Y = 0.5f, ItemCountData = { (1, 3), (5, 1) },
        });
        return saved;
    }

    [Fact]
    public void AxesWalkTheHeroAlongTheWallThatStopsIt()
    {
        var map = MapScene.Build();
        Host.Frame();
        Host.SetAxis("Horizontal", -1);
        Host.SetAxis("Vertical", 1);
        // One physics step moves the hero 0.02 along x, which is speed 1 over one step; the
        // vertical input produces no movement.
        Host.PhysicsStep();

        // The wall above blocks the diagonal, so the hero slides left at speed 1.
        Assert.Equal(new Vector3(-0.02f, 0), map.Hero.transform.position);
        Assert.True(map.Hero.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(1f, map.Player.animator.GetFloat("Speed"));

        // With only the vertical axis held against the wall, the hero stays put and Speed drops to
        // 0. Y stays 1, so the animator keeps facing up.
        Host.SetAxis("Horizontal", 0);
        Host.PhysicsStep();
        Assert.Equal(new Vector3(-0.02f, 0), map.Hero.transform.position);
        Assert.Equal(0f, map.Player.animator.GetFloat("Speed"));
        Assert.Equal(1f, map.Player.animator.GetFloat("Y"));
    }

    [Fact]
    public void HouseIsDrawnInFrontOfTheHeroOnlyWhileHeIsBehindIt()
    {
        var house = Make("House").AddComponent<HouseCollider>();
        Host.Frame();
        // The collider argument is null, so the sorting order must change whatever entered the
        // trigger: 1 while inside, back to 0 after the exit.
        house.gameObject.SendMessage("OnTriggerEnter2D", null);
        Assert.Equal(1, house.GetComponent<SortingGroup>().sortingOrder);
        house.gameObject.SendMessage("OnTriggerExit2D", null);
        Assert.Equal(0, house.GetComponent<SortingGroup>().sortingOrder);
    }

    [Fact]
    public void ClickAndSwordEventsHitTheSlimeAndKnockItBack()
    {
        // The sword's local offset is fixed at (0.5, 0.2) so the mirrored offset checked at the
        // end has a known value.
        var map = MapScene.Build(scene => scene.Sword.transform.localPosition = new Vector3(0.5f, 0.2f));
        var slime = map.Slime.GetComponent<Enemies>();
        Host.Frame();
        // Mouse button 0 only sets the Attack animator flag. The sword collider is enabled by
        // SwordAttack and disabled by EndSwordAttack, which the test sends directly.
        Host.PressMouseButton(0);
        Host.Frame();
        Assert.True(map.Player.animator.GetBool("Attack"));

        map.Hero.SendMessage("SwordAttack");
        Assert.True(map.Sword.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(new Vector3(0.5f, 0.2f), map.Sword.transform.localPosition);
        map.Sword.SendMessage("OnTriggerEnter2D", map.Slime.GetComponent<BoxCollider2D>());
        Host.PhysicsStep();
        map.Hero.SendMessage("EndSwordAttack");

        // The default hero has attack 3.
        Assert.Equal(57, slime.Health);
        Assert.Equal(57f / 60, map.Slime.transform.Find("Canvas/Strip").GetComponent<Image>().fillAmount);
        Assert.True(map.Slime.GetComponent<Animator>().GetBool("Hit"));
        // Knockback pushes the slime beyond its starting x of 2, away from the hero at the origin.
        Assert.True(map.Slime.transform.position.x > 2);
        Assert.False(map.Sword.GetComponent<BoxCollider2D>().enabled);

        // Facing left mirrors the sword's offset.
        map.Hero.GetComponent<SpriteRenderer>().flipX = true;
        map.Hero.SendMessage("SwordAttack");
        Assert.Equal(new Vector3(-0.5f, 0.2f), map.Sword.transform.localPosition);
    }

    [Fact]
    public void SwordIgnoresWhatIsNotOnTheMonsterLayer()
    {
        // With the slime on layer 0 the trigger call is ignored and health stays at the full 60.
        var map = MapScene.Build(scene => scene.Slime.layer = 0);
        Host.Frame();
        map.Hero.SendMessage("SwordAttack");
        map.Sword.SendMessage("OnTriggerEnter2D", map.Slime.GetComponent<BoxCollider2D>());
        Assert.Equal(60, map.Slime.GetComponent<Enemies>().Health);
    }

    /// <summary>
    /// A boss slime moves 1.2 times as fast (0.2 becomes 0.24). The attack bounds are scaled by the
    /// same factor: 0.19–0.81 for a normal slime, about 0.228–0.972 for a boss. Health stays 60
    /// either way.
    /// </summary>
    [Theory]
    [InlineData(false, 0.2f)]
    [InlineData(true, 0.24f)]
    public void SlimeStatsAreRolledByItsTagAndBoostedForABoss(bool isBoss, float speed)
    {
        var map = MapScene.Build(scene => scene.Slime.GetComponent<Enemies>().Set("isBoss", isBoss));
        var slime = map.Slime.GetComponent<Enemies>();

        Assert.EndsWith("(Слизь)", slime.Name);
        Assert.Equal(speed, slime.Speed, 4);
        Assert.InRange(slime.Attack, 0.19f * speed / 0.2f, 0.81f * speed / 0.2f);
        Assert.InRange(slime.Defense, 0.01f, 0.05f);
        Assert.Equal(60, slime.Health);
        // The loot list the slime spawns in the world must have one entry per itemCountData entry.
        Assert.Equal(slime.GetItemCountWorldSpawn().Count, slime.itemCountData.Count);
    }

    [Fact]
    public void SavedSlimeDiesWithItsLootAndIsMarkedDefeated()
    {
        // The slime is not marked as a boss, and its attack 0.5 and position (2, 0.5) come from
        // the save rather than from a roll.
        BinarySerializer.SerializeEnemy(SavedSlime());
        var map = MapScene.Build();
        var slime = map.Slime.GetComponent<Enemies>();
        Assert.Equal(0.5f, slime.Attack);
        Assert.Equal(new Vector3(2, 0.5f), map.Slime.transform.position);

        // A hit of 60 equals the slime's full health, so it dies at once: IsDead is set and its
        // collider is turned off.
        slime.OnHit(60);
        Assert.True(map.Slime.GetComponent<Animator>().GetBool("IsDead"));
        Assert.False(map.Slime.GetComponent<BoxCollider2D>().enabled);
        // Dead is sent by hand. The following frame destroys the slime and drops its loot.
        map.Slime.SendMessage("Dead");
        Host.Frame();

        var loot = ((ItemWorld[])UnityEngine.Object.FindObjectsOfType(typeof(ItemWorld))).Select(i => (i.GetItem().Id, i.GetText()));
        // Item 1 is labelled with its count 3. Item 5, with a count of 1, has an empty label.
        Assert.Equal(new[] { (1, "3"), (5, "") }, loot);
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(map.Slime == null);
        // Killing the slime also empties the Enemies_all resource list and records its prefab name
        // as defeated.
        Assert.Empty(Resources.Load<EnemyInfo>("Enemies/Enemies_all").Enemies);
        Assert.Equal(new[] { "Slime" }, PlayerCharacter.EnemyDefeated);
    }

    [Fact]
    public void SavedBossKeepsItsLootAndStatsThroughEverySaveAndLoad()
    {
        // The saved attack of 1 must win over the boss roll: speed stays 0.2 instead of 0.24.
        BinarySerializer.SerializeEnemy(SavedSlime(attack: 1));
        Host.RegisterScene("Menu", null);
        // Each pass builds the scene, quits to Menu (which writes the enemy save) and reads that
        // save back. The second pass therefore loads what the first wrote, proving the stats and
        // loot survive a full round trip.
        for (int load = 0; load < 2; load++)
        {
            var map = MapScene.Build(scene => scene.Slime.GetComponent<Enemies>().Set("isBoss", true));
            var slime = map.Slime.GetComponent<Enemies>();
            Assert.Equal((1f, 0.2f), (slime.Attack, slime.Speed));
            Host.Frame();
            map.Menu.QuitScene();
            Host.Frame();

            var saved = BinarySerializer.DeserializeEnemy().EnemiesAll.Single();
            Assert.Equal(1f, saved.Attack);
            Assert.Equal(new[] { (1, 3), (5, 1) }, saved.ItemCountData);
        }
    }

    [Fact]
    public void RolledGhostKeepsItsLootThroughTheSave()
    {
        Host.RegisterScene("Menu", null);
        var loot = new List<(string, int)>[2];
        for (int load = 0; load < 2; load++)
        {
            // There is no enemy save here, so the ghost's loot is rolled on the first pass and
            // must come back from the save on the second.
            var map = MapScene.Build(scene => scene.Slime.tag = "Enemy|Ghost");
            // Each loot entry is reduced to its single item name and single count.
            loot[load] = map.Slime.GetComponent<Enemies>().GetItemCountWorldSpawn()
                .Select(x => (x.ItemWorld.Single().name, x.Count.Single())).ToList();
            Host.Frame();
            map.Menu.QuitScene();
            Host.Frame();
        }

        // A ghost always drops 5 to 9 slime gel, item 1.
        Assert.InRange(loot[0][0].Item2, 5, 9);
        Assert.Equal(loot[0], loot[1]);
    }

    [Fact]
    public void SlimeChasesTheHeroOnlyWhileHeIsInItsDetectionZone()
    {
        var map = MapScene.Build();
        var zone = map.Slime.transform.Find("DetectionZone").gameObject;
        var hero = map.Hero.GetComponent<BoxCollider2D>();
        Host.Frame();
        zone.SendMessage("OnTriggerEnter2D", hero);
        // Two physics steps after the hero enters the zone move the slime toward him, below its
        // starting x of 2.
        Host.PhysicsStep();
        Host.PhysicsStep();

        Assert.True(map.Slime.GetComponent<Animator>().GetBool("IsMoving"));
        float x = map.Slime.transform.position.x;
        Assert.True(x < 2);

        zone.SendMessage("OnTriggerExit2D", hero);
        Assert.False(map.Slime.GetComponent<Animator>().GetBool("IsMoving"));
        // Velocity is zeroed by hand so the next step shows whether anything still drives the
        // slime. After the exit its x must not change.
        map.Slime.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Host.PhysicsStep();
        Assert.Equal(x, map.Slime.transform.position.x);
    }

    [Fact]
    public void SlimeTouchHurtsAndPushesTheHeroAndKillsHimAtZero()
    {
        BinarySerializer.SerializeEnemy(SavedSlime(attack: 20));
        // House is registered because the hero's death loads that scene.
        Host.RegisterScene("House", null);
        var map = MapScene.Build();
        var touch = new Collision2D(map.Hero.GetComponent<BoxCollider2D>());
        Host.Frame();
        map.Slime.SendMessage("OnCollisionStay2D", touch);
        Host.PhysicsStep();

        // The default hero has 30 health.
        Assert.Equal(10, PlayerCharacter.Health);
        // The touch pushes the hero to negative x, away from the slime at x = 2.
        Assert.True(map.Hero.transform.position.x < 0);

        // A second touch of 20 takes the remaining 10 below zero. Health is reset to 30 at once,
        // and the next frame switches to House.
        map.Slime.SendMessage("OnCollisionStay2D", touch);
        Assert.Equal(30, PlayerCharacter.Health);
        Host.Frame();
        Assert.Equal("House", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LootInReachIsListedAndFTakesTheFirstIntoTheInventory()
    {
        var map = MapScene.Build();
        ItemInfo[] items = Resources.LoadAll<ItemInfo>("Item");
        var first = ItemWorld.SpawnItemWorld(Vector3.zero, items[1], 3);
        var second = ItemWorld.SpawnItemWorld(Vector3.zero, items[5], 1);
        // Both drops are entered into the pickup zone in order: item 1 ×3 first, item 5 ×1 second.
        map.ZoneItem.gameObject.SendMessage("OnTriggerEnter2D", first.GetComponent<BoxCollider2D>());
        map.ZoneItem.gameObject.SendMessage("OnTriggerEnter2D", second.GetComponent<BoxCollider2D>());
        Host.Frame();

        var rows = GameObject.FindGameObjectsWithTag("ItemsEnter");
        Assert.Equal(new[] { "Слизь", "Кристалл" }, rows.Select(r => r.transform.Find("TextItemName").GetComponent<TMPro.TextMeshProUGUI>().text));
        // Rows keep the order in which the items entered, and the first row, the one F takes, is
        // highlighted green.
        Assert.Equal(Color.green, rows[0].transform.Find("ImageBack").GetComponent<Image>().color);

        Host.PressKey(KeyCode.F);
        Host.Frame();
        Assert.True(first == null);
        var slot = map.ChestList.Inventorys.InventoryList[0];
        // The whole stack of 3 moves into the first inventory slot, and the world item is
        // destroyed.
        Assert.Equal((1, 3), (slot.IdInventory, slot.Count));
    }

    [Fact]
    public void PickupIsRefusedWhenTheInventoryIsFull()
    {
        var map = MapScene.Build();
        ItemInfo[] items = Resources.LoadAll<ItemInfo>("Item");
        // Every slot holds one of item 3, so there is neither an empty slot nor a stack of item 1
        // to join.
        foreach (var slot in map.ChestList.Inventorys.InventoryList)
        {
            slot.IdInventory = 3;
            slot.Count = 1;
        }
        var loot = ItemWorld.SpawnItemWorld(Vector3.zero, items[1], 2);
        map.ZoneItem.gameObject.SendMessage("OnTriggerEnter2D", loot.GetComponent<BoxCollider2D>());
        Host.Frame();
        Host.PressKey(KeyCode.F);
        Host.Frame();

        // The refusal is logged, and the world item stays in place.
        Assert.Contains("Не хватает места!!!", Log);
        Assert.True(loot != null);
    }

    [Fact]
    public void PickedItemsStackUpToTheirMaximumThenTakeAnEmptySlot()
    {
        var map = MapScene.Build();
        ItemInfo slimeGel = Resources.LoadAll<ItemInfo>("Item")[1];
        Assert.True(map.Inventory.AddInventoryItemFreeSlot(slimeGel, 15));
        Assert.True(map.Inventory.AddInventoryItemFreeSlot(slimeGel, 5));
        // 15 + 5 fills the first slot to 20 gel. The next 1 cannot join it and takes the second
        // slot, and the third slot stays empty.
        Assert.True(map.Inventory.AddInventoryItemFreeSlot(slimeGel, 1));

        var slots = map.ChestList.Inventorys.InventoryList;
        Assert.Equal(new[] { 20, 1, 0 }, slots.Take(3).Select(s => s.Count));
    }

    [Fact]
    public void EAtTheChestOpensItAndIShowsAndWritesBackItsItems()
    {
        var map = MapScene.Build();
        var heroCollider = map.Hero.GetComponent<BoxCollider2D>();
        Host.Frame();
        // The hero entering the chest trigger shows an UpToolTip child after one frame.
        map.Chest.gameObject.SendMessage("OnTriggerEnter2D", heroCollider);
        Host.Frame();
        Assert.NotNull(map.Chest.transform.Find("UpToolTip"));

        // E plays the chest animation (Chest = 1) and pauses time. OpenChestInventory, sent by
        // hand, then shows the chest background.
        Host.PressKey(KeyCode.E);
        Host.Frame();
        Assert.Equal(1, map.Chest.GetComponent<Animator>().GetInteger("Chest"));
        Assert.Equal(0, Time.timeScale);
        map.Chest.gameObject.SendMessage("OpenChestInventory");
        Assert.True(map.Inventory.backGroundChest.activeSelf);

        Host.PressKey(KeyCode.I);
        Host.Frame();
        Assert.True(map.InventoryWindow.activeSelf);
        var heroCell = Find<ItemInventoryObject>("Cell0");
        var chestCell = Find<ItemInventoryObject>("Cell20");
        // The chest cell named Cell20 starts with item 2 ×2.
        Assert.Equal((2, 2), (chestCell.idInventory, chestCell.count));

        // The player moves one potion from the chest into his first cell.
        chestCell.count = 1;
        heroCell.idInventory = 2;
        heroCell.count = 1;
        Host.PressKey(KeyCode.I);
        Host.Frame();

        Assert.False(map.InventoryWindow.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(5, map.ChestList.ItemInventoryLists.Count);
        // There are still 5 chest lists, and the first now holds 1 potion.
        Assert.Equal(1, map.ChestList.ItemInventoryLists[0].Count);
        Assert.Equal((2, 1), (map.ChestList.Inventorys.InventoryList[0].IdInventory, map.ChestList.Inventorys.InventoryList[0].Count));
    }

    [Fact]
    public void GByTheTraderOpensAndClosesTheExchangeWithTheHeroesItemsAndClearsItsSlots()
    {
        var map = MapScene.Build();
        ItemInfo[] items = Resources.LoadAll<ItemInfo>("Item");
        var slots = map.ChestList.Inventorys.InventoryList;
        // The hero's first two slots are replaced before the first frame, so the exchange view
        // must show these values.
        slots[0] = new ItemInventoryInfo { IdInventory = 1, Count = 7, ItemObject = items[1] };
        slots[1] = new ItemInventoryInfo { IdInventory = 5, Count = 2, ItemObject = items[5] };
        Host.Frame();
        // G does nothing until the hero has entered the trader's trigger.
        Host.PressKey(KeyCode.G);
        Host.Frame();
        Assert.False(map.TraderPanel.gameObject.activeSelf);

        map.Trader.SendMessage("OnTriggerEnter2D", map.Hero.GetComponent<BoxCollider2D>());
        Host.PressKey(KeyCode.G);
        Host.Frame();
        Assert.True(map.TraderPanel.gameObject.activeSelf);
        Assert.True(map.InventoryWindow.activeSelf);
        Assert.Equal(0, Time.timeScale);
        var cells = new[] { Find<ItemInventoryObject>("Cell0"), Find<ItemInventoryObject>("Cell1") };
        Assert.Equal(new[] { (1, 7), (5, 2) }, cells.Select(c => (c.idInventory, c.count)));

        // The exchange cell is filled by hand. Closing with G must clear it to (0, 0) and reset
        // its sprite.
        var exchangeSlot = Find<ItemInventoryObject>("Exchange0");
        exchangeSlot.idInventory = 1;
        exchangeSlot.count = 4;
        Host.PressKey(KeyCode.G);
        Host.Frame();
        Assert.False(map.TraderPanel.gameObject.activeSelf);
        Assert.False(map.InventoryWindow.activeSelf);
        Assert.Equal((0, 0), (exchangeSlot.idInventory, exchangeSlot.count));
        Assert.Equal("FillWhiteRectangle", exchangeSlot.GetComponent<Image>().sprite.name);
        Assert.Equal(1, Time.timeScale);
        // One step at axis 1 moves the hero 0.02 to the right, so movement is no longer blocked
        // once the exchange closes.
        Host.SetAxis("Horizontal", 1);
        Host.PhysicsStep();
        Assert.Equal(new Vector3(0.02f, 0), map.Hero.transform.position);
    }

    [Fact]
    public void EscPausesMAndF12AreHotkeysAndQuittingToTheMenuSaves()
    {
        BinarySerializer.SerializeEnemy(SavedSlime());
        Host.RegisterScene("Menu", null);
        var map = MapScene.Build();
        Host.Frame();
        // All three keys are handled in the same frame: Escape pauses, M shows the minimap and F12
        // requests quitting.
        Host.PressKey(KeyCode.Escape);
        Host.PressKey(KeyCode.M);
        Host.PressKey(KeyCode.F12);
        Host.Frame();
        Assert.True(map.Menu.pauseMenuUI.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(map.Keyboard.miniMap.gameObject.activeSelf);
        Assert.True(Host.QuitRequested);

        // MenuClick on the paused menu sets the time scale back to 1. The values changed next must
        // reach the player save.
        map.Menu.MenuClick();
        Assert.Equal(1, Time.timeScale);
        PlayerCharacter.Money = 77;
        PlayerMagic.SetByMagicTypeDictionary(new Dictionary<PlayerMagic.MagicType, bool> { [PlayerMagic.MagicType.Lighting] = true });
        map.Hero.transform.position = new Vector3(1.5f, -1);
        // After a second MenuClick, QuitScene must still leave time running and the pause flag
        // cleared when it loads Menu.
        map.Menu.MenuClick();
        map.Menu.QuitScene();
        Host.Frame();

        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal((1f, false), (Time.timeScale, Menu.GameIsPaused));
        var player = BinarySerializer.DeserializePlayer();
        Assert.Equal((1.5f, -1f, 77), (player.PositionX, player.PositionY, player.Money));
        Assert.Equal(new[] { PlayerMagic.MagicType.Lighting }, player.ByMagicType.Where(m => m.Value).Select(m => m.Key));
        // Quitting rewrites the enemy save, and the slime's saved name is kept.
        Assert.Equal("Семен(Слизь)", BinarySerializer.DeserializeEnemy().EnemiesAll.Single().Name);
    }

    [Fact]
    public void SavedGameRestoresTheHeroRemovesDefeatedMonstersAndPlacesHim()
    {
        BinarySerializer.SerializePlayer(new DataPlayerSerializer
        {
            PositionX = 1, PositionY = -1, Attack = 7, Level = 3, Money = 50, CountTalant = 2, LvlSpeed = (4, 0f, 0),
            SkillsCount = 1, List = { PlayerSkills.SkillType.MaxHP_1 }, EnemyDefeated = { "Slime" }, Slot1 = "Fireball",
            ByMagicType = { [PlayerMagic.MagicType.Fireball] = true },
        });
        // Adds a Magic object with a Fireball spell child and a PlayerSpell that refers to it, so
        // the saved slot name Fireball can be matched to a spell object.
        var map = MapScene.Build(scene =>
        {
            var magic = Make("Magic");
            Spell<FireballSpell>("Fireball").transform.parent = magic.transform;
            Make("PlayerSpell").AddComponent<PlayerSpell>().Set("magic", magic);
        });
        Host.Frame();

        Assert.Equal((7f, 3, 50), (PlayerCharacter.Attack, PlayerCharacter.Level, PlayerCharacter.Money));
        Assert.Equal((2, 4), (PlayerTalants.CountTalant, PlayerTalants.LvlSpeed.Item1));
        Assert.Equal((1, PlayerSkills.SkillType.MaxHP_1), (PlayerSkills.SkillsCount, PlayerSkills.GetUnlockedSkillTypeList().Single()));
        Assert.True(PlayerMagic.GetByMagicTypeDictionary()[PlayerMagic.MagicType.Fireball]);
        Assert.Equal("Fireball", PlayerSpell.Slot1.name);
        // The slime is listed in the save as defeated, so it is removed on load and Enemies_all is
        // emptied.
        Assert.True(map.Slime == null);
        Assert.Empty(Resources.Load<EnemyInfo>("Enemies/Enemies_all").Enemies);
        Assert.Equal(new Vector3(1, -1), map.Hero.transform.position);
    }

    [Fact]
    public void ExpButtonAddsExperienceAndALevelUpRewardsTheHero()
    {
        BinarySerializer.SerializePlayer(new DataPlayerSerializer { Level = 0, CountTalant = 0, SkillsCount = 0 });
        var map = MapScene.Build();
        Host.Frame();
        // 60 experience starting from level 0 shows a floating "+ 60 exp" text. The view then
        // reads level 2 with 10 of 120, so the bar fills 10 / 120.
        map.LevelView.ClickButtonExp(60);
        Host.Frame();

        Assert.Equal("+ 60 exp", Find<TMPro.TextMeshProUGUI>("TextExp(Clone)").text);
        Assert.Equal(("2", "10", "120"), (map.LevelView.levelText.text, map.LevelView.txtExp.text, map.LevelView.txtExpMax.text));
        Assert.Equal(10f / 120, map.LevelView.expBarImg.fillAmount);

        // The first physics step swaps in the LevelUp material and raises speed to 1.02. After 50
        // more steps the Base material is back, and the hero has 3 talents and 1 skill point.
        Host.PhysicsStep();
        Assert.Equal("LevelUp", map.Hero.GetComponent<SpriteRenderer>().material.name);
        Assert.Equal(1.02f, PlayerCharacter.Speed);
        for (int i = 0; i < 50; i++) Host.PhysicsStep();
        Assert.Equal("Base", map.Hero.GetComponent<SpriteRenderer>().material.name);
        Assert.Equal((3, 1), (PlayerTalants.CountTalant, PlayerSkills.SkillsCount));
    }
}
