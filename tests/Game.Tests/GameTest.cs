/*
 * Sets up and tears down each game test. xUnit runs the constructor before every test: it points
 * the save path at a new temporary folder, captures console output, and resets the host and the
 * static hero, talent, skill, spell and magic state. Dispose puts the console back and deletes the
 * folder. The helpers build named objects through MapScene and read them back by name with Find,
 * which sees inactive objects too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Characters.Player;
using Assets.Characters.Player.Magic;
using UnityEngine;
using Xunit;

// The game keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine, hero state and save folder for each test; what the game logs is kept in Log.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A new GUID folder for each test instance keeps one test's saves from being read by the next.
    /// </summary>
    private readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    private readonly StringWriter log = new StringWriter();
    /// <summary>
    /// This is the real console writer, put back in Dispose.
    /// </summary>
    private readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        // Points GAME_DATA_PATH at this test's own temporary folder.
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
        Console.SetOut(log);
        Host.Reset();
        // These fields are static, so without this reset they would carry over from the previous
        // test.
        PlayerCharacter.Attack = PlayerCharacter.Defense = PlayerCharacter.Speed = PlayerCharacter.Lucky = 0;
        PlayerCharacter.Health = PlayerCharacter.HealthMax = 100;
        PlayerCharacter.Mana = PlayerCharacter.Level = PlayerCharacter.Exp = PlayerCharacter.Money = 0;
        PlayerCharacter.ManaMax = 10;
        PlayerCharacter.EnemyDefeated = new List<string>();
        PlayerCharacter.SetExpAnimation(false);
        PlayerTalants.CountTalant = 0;
        PlayerTalants.LvlAttack = PlayerTalants.LvlMana = PlayerTalants.LvlIntellect = PlayerTalants.LvlLucky = (0, 0, 0);
        PlayerTalants.LvlDefence = PlayerTalants.LvlSpeed = (0, 0f, 0);
        PlayerSkills.SkillsCount = 0;
        PlayerSkills.SetUnlockedPlayer(new List<PlayerSkills.SkillType>());
        PlayerSpell.Slot1 = PlayerSpell.Slot2 = PlayerSpell.Slot3 = null;
        PlayerMagic.SetByMagicTypeDictionary(new Dictionary<PlayerMagic.MagicType, bool>());
        Menu.GameIsPaused = false;
    }

    protected string Log => log.ToString();

    /// <summary>
    /// Inactive objects are searched too; Single throws when the name matches no object or several,
    /// so names must be unique within a test's scene.
    /// </summary>
    protected static T Find<T>(string name) where T : UnityEngine.Object =>
        UnityEngine.Object.FindObjectsOfType(typeof(T), true).Cast<T>().Single(o => o.name == name);

    protected static GameObject Make(string name, Transform parent = null, bool active = true) => MapScene.Make(name, parent, active);

    protected static TMPro.TextMeshProUGUI Text(string name, Transform parent = null) => MapScene.Text(name, parent);

    protected static UnityEngine.UI.Image Image(string name, Transform parent = null) => MapScene.Image(name, parent);

    /// <summary>
    /// A spell of the magic tree with its own attribute asset.
    /// </summary>
    protected static T Spell<T>(string name, int price = 0, int level = 0, params AttributeSpell[] requirements) where T : Spells
    {
        var attribute = ScriptableObject.CreateInstance<AttributeSpell>();
        attribute.name = attribute.Title = name;
        attribute.Price = price;
        attribute.ConditionLevel = level;
        // A rollback of 2 is the starting cooldown count that the slot test reads.
        attribute.Rollback = 2;
        // The icon sprite carries the spell's name, which is how tests tell which spell a slot
        // shows.
        attribute.Icon = new Sprite { name = name };
        // The params array is copied, so a call without requirements gives an empty list.
        attribute.Requirements = new List<AttributeSpell>(requirements);
        var spell = Make(name).AddComponent<T>();
        spell.AttributeSpell = attribute;
        return spell;
    }

    /// <summary>
    /// MagicSlot and its three slot buttons, each with its cooldown overlay; call it inside a build.
    /// </summary>
    protected static MagicSlot MagicSlots()
    {
        var slots = Make("MagicSlot").AddComponent<MagicSlot>();
        for (int i = 1; i <= 3; i++)
        {
            var button = Image("Slot" + i).gameObject;
            button.AddComponent<UnityEngine.UI.Button>();
            var callback = Image("Callback", button.transform).gameObject;
            Text("Text", callback.transform);
            // The cooldown overlay starts hidden, and so does TextNotCallback, which a slot
            // holding a boss spell shows.
            callback.SetActive(false);
            Make("TextNotCallback", button.transform, false);
            slots.Set("buttonSlot" + i, button);
        }
        return slots;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        // The folder is deleted recursively, and only if something was written to it.
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
