// The engine's part for the map scene: builds its objects and joins them as the scene file does.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fields keep the objects and components that Program.cs drives and reads after the build. Create
/// fills them inside Host.Build, so they are set before any Awake runs.
/// </summary>
public class MapScene
{
    public GameObject Hero;
    public PlayerController Player;
    public Keyboard Keyboard;
    public GameObject Sword;
    public ZoneItem ZoneItem;
    public GameObject Slime;
    public InventoryPlayer Inventory;
    public GameObject InventoryWindow;
    public ItemInventoryList ChestList;
    public IntChest Chest;
    public GameObject Trader;
    public TraderCenterExchange TraderExchange;
    public Canvas TraderPanel;
    public LevelView LevelView;
    public Menu Menu;

    /// <summary>
    /// The fields are set first, with the scene's own settings, and every Awake runs after, as when
    /// Unity loads a scene.
    /// </summary>
    public static MapScene Build(System.Action<MapScene> settings = null)
    {
        var scene = new MapScene();
        Host.Build(() =>
        {
            scene.Create();
            // A null settings is skipped. Otherwise it runs after Create and still before the
            // Awake calls, so its changes are what the scripts see when they wake.
            settings?.Invoke(scene);
        });
        return scene;
    }

    /// <summary>
    /// Every object gets a RectTransform, whether it is UI or a map object. An object made with
    /// active false is not woken by Host.Build, since AwakeTree skips inactive objects.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        // A null parent leaves the object at the root of the scene.
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    public static TextMeshProUGUI Text(string name, Transform parent) => Make(name, parent).AddComponent<TextMeshProUGUI>();

    public static Image Image(string name, Transform parent) => Make(name, parent).AddComponent<Image>();

    /// <summary>
    /// Shared by the prefabs, hero, sword, zones, chest, trader, slime and wall. A trigger box only
    /// reports overlaps, while a solid one blocks rigid bodies.
    /// </summary>
    private static BoxCollider2D Box(GameObject go, float width, float height, bool isTrigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    private void Create()
    {
        Make("LoadingSceneGame").AddComponent<LoadingSceneGame>();
        // The array's indexes are used as item ids below: items[0] fills empty slots and items[2]
        // goes into the chest. The Resources/Item folder must therefore hold at least three
        // assets.
        ItemInfo[] items = Resources.LoadAll<ItemInfo>("Item");
        Transform canvas = Make("Canvas").AddComponent<Canvas>().transform;

        // Prefabs
        var itemWorld = Make("ItemWorld");
        itemWorld.tag = "ItemsWorld";
        itemWorld.AddComponent<SpriteRenderer>();
        Box(itemWorld, 0.3f, 0.3f, true);
        // The string names the serialized field to fill, here ItemWorld's private textCount, which
        // SpawnItemWorld writes the stack count into.
        itemWorld.AddComponent<ItemWorld>().Set("textCount", Text("Text", itemWorld.transform));
        var itemEnter = Make("ItemEnter");
        itemEnter.tag = "ItemsEnter";
        Image("ImageBack", itemEnter.transform);
        Image("ImageItem", itemEnter.transform);
        foreach (string text in new[] { "TextItem", "TextItemName", "N" }) Text(text, itemEnter.transform);
        var upToolTip = Make("UpToolTip");
        upToolTip.AddComponent<SpriteRenderer>();
        var assets = Make("Assets");
        var itemAssets = assets.AddComponent<ItemAssets>();
        // Host.Prefab takes these objects out of the scene, so they are never woken and only serve
        // as templates, as SpawnItemWorld does with pfItemWorld.
        itemAssets.pfItemWorld = Host.Prefab(itemWorld).transform;
        itemAssets.pfItemEnter = Host.Prefab(itemEnter).transform;
        assets.AddComponent<ToolTipAssets>().pfUpToolTip = Host.Prefab(upToolTip).transform;

        // Hero
        Hero = Make("Player");
        Hero.tag = "Player";
        Hero.AddComponent<Rigidbody2D>().drag = 10;
        Box(Hero, 0.5f, 0.5f);
        Hero.AddComponent<SpriteRenderer>();
        var animator = Hero.AddComponent<Animator>();
        Sword = Make("SwordAttack", Hero.transform);
        // Three equal trigger boxes go on the sword object, and all of them start disabled. They
        // are passed in order as the side, up and down colliders.
        BoxCollider2D[] swordColliders = Enumerable.Range(0, 3).Select(i => Box(Sword, 0.6f, 0.6f, true)).ToArray();
        foreach (var collider in swordColliders) collider.enabled = false;
        var swordAttack = Sword.AddComponent<SwordAttack>().Set("swordCollider", swordColliders[0])
            .Set("swordColliderUp", swordColliders[1]).Set("swordColliderDown", swordColliders[2]);
        Player = Hero.AddComponent<PlayerController>().Set("swordAttack", swordAttack);
        Player.animator = animator;
        Player.materialBase = new Material { name = "Base" };
        Player.materialLevelUp = new Material { name = "LevelUp" };

        var zone = Make("ZoneItem", Hero.transform);
        Box(zone, 1, 1, true);
        // The pick-up list's canvas starts hidden. ZoneItem gets both it and its Content child,
        // which is where rows for nearby loot go.
        var itemWorldEnter = Make("ItemWorldEnter", canvas, false).AddComponent<Canvas>();
        ZoneItem = zone.AddComponent<ZoneItem>().Set("contentItem", Make("Content", itemWorldEnter.transform))
            .Set("itemWorldEnter", itemWorldEnter);

        // Inventory: the hero's 20 slots and a chest of 5
        InventoryWindow = Make("Inventory", canvas, false);
        var cells = new List<ItemInventoryObject>();
        // There are 25 cells, matching maxCount below: the hero's 20 slots plus the chest's 5.
        for (int i = 0; i < 25; i++)
        {
            var cell = Image("Cell" + i, InventoryWindow.transform).gameObject;
            Text("Count", cell.transform);
            cells.Add(cell.AddComponent<ItemInventoryObject>());
        }
        var heroInventory = ScriptableObject.CreateInstance<Inventory>();
        // Each of the hero's 20 slots holds items[0] with count 0. AddInventoryItemFreeSlot treats
        // a count of 0 as an empty slot.
        heroInventory.InventoryList = Enumerable.Range(0, 20).Select(i => new ItemInventoryInfo { ItemObject = items[0] }).ToList();
        // The chest list holds the hero's inventory as its "inventory" field and five slots of its
        // own.
        ChestList = ScriptableObject.CreateInstance<ItemInventoryList>().Set("inventory", heroInventory)
            .Set("itemInventoryLists", Enumerable.Range(0, 5).Select(i => new ItemInventoryInfo { ItemObject = items[0] }).ToList());
        // The chest's first slot holds two of items[2]. IdInventory 2 matches that index among the
        // Resources/Item assets.
        ChestList.ItemInventoryLists[0] = new ItemInventoryInfo { IdInventory = 2, Count = 2, ItemObject = items[2] };
        Inventory = Make("InventoryPlayer").AddComponent<InventoryPlayer>().Set("cells", cells);
        Inventory.backGroundChest = Make("BackGroundChest", canvas, false);
        // IDLIST stays 0, so the chest list is the open list. Its 5 slots are fewer than maxCount
        // 25, so InventoryUpdateVisual draws the hero's 20 slots into the cells.
        // AddInventoryItemFreeSlot also fills those same slots.
        Inventory.allItemInventoryList = new List<ItemInventoryList> { ChestList };
        Inventory.maxCount = 25;
        Inventory.maxCountPlayer = 20;

        // Chest and trader
        var chest = Make("Chest");
        chest.transform.position = new Vector3(0, -2);
        chest.AddComponent<Animator>();
        Box(chest, 1, 1, true);
        chest.AddComponent<UpToolTip>().Set("spriteUp", new Sprite { name = "E" });
        Chest = chest.AddComponent<IntChest>();
        // Opening the chest relies on this, since it shows the same window that InventoryPlayer
        // holds as backGroundChest.
        Chest.Inventory = Inventory.backGroundChest;
        Trader = Make("Trader");
        Trader.transform.position = new Vector3(-3, 0);
        Box(Trader, 1, 1, true);
        // Three exchange cells are made directly under the canvas. TraderExit later clears their
        // id, count and sprite.
        TraderExchange = Trader.AddComponent<TraderCenterExchange>()
            .Set("exchangeSlots", Enumerable.Range(0, 3).Select(i => Image("Exchange" + i, canvas).gameObject.AddComponent<ItemInventoryObject>()).ToList());
        TraderPanel = Make("TraderPanel", canvas, false).AddComponent<Canvas>();

        // Hotkeys
        Menu = Make("Menu", canvas).AddComponent<Menu>();
        Menu.pauseMenuUI = Make("PauseMenu", canvas, false);
        // Keyboard sits on the hero and is handed every window and script that its hotkeys act on.
        Keyboard = Hero.AddComponent<Keyboard>().Set("toolTipPanelSkills", Make("ToolTipPanelSkills", canvas));
        Keyboard.menu = Menu;
        Keyboard.inventory = InventoryWindow;
        Keyboard.canvasEnterTrader = TraderPanel;
        Keyboard.traderCenterExchange = TraderExchange;
        Keyboard.inv = Inventory;
        Keyboard.player = Player;
        Keyboard.zoneItemPlayer = ZoneItem;
        Keyboard.miniMap = Make("MiniMap", canvas, false).AddComponent<Canvas>();

        // Experience
        LevelView = Make("LevelView", canvas).AddComponent<LevelView>();
        LevelView.levelText = Text("Level", LevelView.transform);
        LevelView.txtExp = Text("Exp", LevelView.transform);
        LevelView.txtExpMax = Text("ExpMax", LevelView.transform);
        LevelView.expBarImg = Image("ExpBar", LevelView.transform);
        // The floating experience text is a prefab made from a text object that has no parent.
        LevelView.Set("canvasTextExp", Make("CanvasTextExp", canvas)).Set("objTextLvlExp", Host.Prefab(Text("TextExp", null)));
        var startLevelView = Make("StartLevelView").AddComponent<StartLevelView>();
        startLevelView.levelView = LevelView;
        startLevelView.playerController = Player;

        // A slime, and a wall above the hero
        Slime = Make("Slime");
        // The tag string is used as it stands, and the slime is put on layer 6.
        Slime.tag = "Enemy|Slime";
        Slime.layer = 6;
        // Its x of 2 matches X = 2 in the saved enemy data that Program.cs writes.
        Slime.transform.position = new Vector3(2, 0);
        Slime.AddComponent<Rigidbody2D>().drag = 10;
        Box(Slime, 0.5f, 0.5f);
        Slime.AddComponent<SpriteRenderer>();
        Slime.AddComponent<Animator>();
        Slime.AddComponent<Enemies>();
        var detection = Make("DetectionZone", Slime.transform);
        // The detection box is 4 by 4 around the slime at (2, 0). It spans x from 0 to 4, so its
        // edge reaches the hero's starting point at the origin.
        detection.AddComponent<DetectionZoneMonster>().Set("col", Box(detection, 4, 4, true));
        Image("Strip", Make("Canvas", Slime.transform).transform);
        // The wall is solid, 10 wide and 1 high at y 1, so it spans y 0.5 to 1.5 and x -5 to 5.
        // The hero's 0.5 box at y 0 has its top at 0.25, which leaves a gap of 0.25 below the
        // wall.
        Box(Make("Wall"), 10, 1).transform.position = new Vector3(0, 1);
    }
}
