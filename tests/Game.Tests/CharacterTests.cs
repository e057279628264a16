/*
 * Checks the talent screen, the skill tree and experience levels against the hero's static state
 * that GameTest resets. Specifications builds the talent screen with an inactive canvas, one named
 * text per field and an image button per stat, so that Find and TextOf can read them back by name.
 * The skill tree test builds its own scene through Host.Build. The talent and skill tests spend
 * and undo points through the screens' methods, then read the results from the shown texts, the
 * cell colours and the static PlayerTalants, PlayerSkills and PlayerCharacter.
 */
using System;
using System.Linq;
using Assets.Characters.Player;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The character screen's talents, the skill trees and the experience levels.
/// </summary>
public class CharacterTests : GameTest
{
    /// <summary>
    /// These are lower-case stat names; each one names a button object such as "speedButton" or
    /// "attackButton".
    /// </summary>
    private static readonly string[] Stats = { "attack", "defence", "mana", "speed", "intellect", "lucky" };

    private static SpecificationsInterface Specifications()
    {
        // The canvas starts inactive; CanvasActivate toggles it, so two calls close the screen and
        // reopen it.
        var specifications = Make("Specifications").AddComponent<SpecificationsInterface>()
            .Set("canvasSpecific", Make("CanvasSpecific", null, false).AddComponent<Canvas>());
        foreach (string text in new[] { "Talant", "TypeCharacter", "LevelCharacter", "LevelCharacterPrice", "DescriptionCharacter",
            "Attack", "Defense", "Mana", "Speed", "Intellect", "Lucky" })
        {
            // Each text object is named after the field it fills, so TextOf("txtAttack") reads the
            // value shown for attack.
            specifications.Set("txt" + text, Text("txt" + text));
        }
        foreach (string stat in Stats)
        {
            var button = Image(stat + "Button").gameObject;
            button.AddComponent<Button>();
            // The screen is given the button's object, whose Image colour shows whether the
            // upgrade can be afforded.
            specifications.Set(stat + "Button", button);
        }
        return specifications;
    }

    /// <summary>
    /// Single throws unless exactly one text has that name, counting inactive ones too.
    /// </summary>
    private static string TextOf(string name) => Find<TextMeshProUGUI>(name).text;

    [Fact]
    public void TalentsUpgradeByCostShowHelpResetAndConfirm()
    {
        PlayerTalants.CountTalant = 5;
        PlayerCharacter.Attack = 3;
        var specifications = Specifications();
        specifications.CanvasActivate();
        Host.Frame();
        Assert.Equal(0, TabsSkills.IsActivateCanvas);
        // Each stat reads current->next, so Attack 3 shows 3->4; all 5 talents are shown before
        // anything is spent.
        Assert.Equal(("5", "3->4"), (TextOf("txtTalant"), TextOf("txtAttack")));

        // Attack at level 0 costs one talent: the count goes from 5 to 4 and the row moves on to
        // 4->5.
        specifications.AttackUpgrade();
        Host.Frame();
        Assert.Equal(("4", "4->5"), (TextOf("txtTalant"), TextOf("txtAttack")));
        Assert.Equal(("2 уровень", "1"), (TextOf("txtLevelCharacter"), TextOf("txtLevelCharacterPrice")));

        // Hovering a stat fills the description panel with its name, the cost of its next level (4
        // for speed) and its description.
        specifications.MouseEventEnterCharacterSpeed();
        Assert.Equal(("Скорость", "4"), (TextOf("txtTypeCharacter"), TextOf("txtLevelCharacterPrice")));
        Assert.StartsWith("Скорость - ", TextOf("txtDescriptionCharacter"));

        // ResetUpgrade undoes the upgrade that was not confirmed, giving back the talent;
        // PlayerTalants still holds level 0 for attack.
        specifications.ResetUpgrade();
        Host.Frame();
        Assert.Equal(("5", "3->4", 0), (TextOf("txtTalant"), TextOf("txtAttack"), PlayerTalants.LvlAttack.Item1));

        specifications.AttackUpgrade();
        // EnterUpgrade commits the change: Attack goes from 3 to 4, 4 talents remain and the
        // attack level becomes 1.
        specifications.EnterUpgrade();
        Assert.Equal((4f, 4, 1), (PlayerCharacter.Attack, PlayerTalants.CountTalant, PlayerTalants.LvlAttack.Item1));

        // Closing and reopening without confirming undoes the upgrade.
        specifications.AttackUpgrade();
        specifications.CanvasActivate();
        specifications.CanvasActivate();
        Host.Frame();
        // The committed state survives, and only the pending second upgrade is dropped.
        Assert.Equal(("4", "4->5", 1), (TextOf("txtTalant"), TextOf("txtAttack"), PlayerTalants.LvlAttack.Item1));
    }

    [Fact]
    public void AnUpgradeThatCostsMoreThanTheTalentsLeftIsBlocked()
    {
        PlayerTalants.CountTalant = 1;
        var specifications = Specifications();
        specifications.CanvasActivate();
        Host.Frame();
        // Speed costs 4 talents.
        specifications.SpeedUpgrade();
        Host.Frame();
        Assert.Equal(("1", 0), (TextOf("txtTalant"), PlayerTalants.LvlSpeed.Item1));
        // The speed button takes the blocked colour because its cost of 4 exceeds the 1 talent
        // left, while attack, costing 1, keeps the default colour.
        Assert.Equal(Color_UI.ColorSpeceficBlock, Find<Image>("speedButton").color);
        Assert.Equal(Color_UI.ColorSpeceficDefault, Find<Image>("attackButton").color);
    }

    [Fact]
    public void TalentCostsAndBonusesRiseByLevelAndStopAtTheirCaps()
    {
        // Each setter keeps only the level and works out the rest: (7, 0, 0) reads back as (7, 2,
        // 3), where the second value is the bonus and the third, named talant, is the cost in
        // talents.
        PlayerTalants.LvlAttack = (7, 0, 0);
        Assert.Equal((7, 2, 3), PlayerTalants.LvlAttack);
        PlayerTalants.LvlAttack = (30, 0, 0);
        Assert.Equal((30, 5, 11), PlayerTalants.LvlAttack);
        PlayerTalants.LvlAttack = (39, 0, 0);
        // Past its cap a stat reads -1 for both bonus and cost; attack at level 30 still gives a
        // bonus of 5 for 11 talents, but level 39 is past the cap.
        Assert.Equal((39, -1, -1), PlayerTalants.LvlAttack);

        PlayerTalants.LvlDefence = (10, 0, 0);
        // Defence and speed have fractional bonuses, so the middle item is a float; defence reads
        // -1 at level 24 and speed at level 10.
        Assert.Equal((10, 0.03f, 4), PlayerTalants.LvlDefence);
        PlayerTalants.LvlDefence = (24, 0, 0);
        Assert.Equal(-1, PlayerTalants.LvlDefence.talant);

        PlayerTalants.LvlSpeed = (9, 0, 0);
        Assert.Equal((9, 0.1f, 4), PlayerTalants.LvlSpeed);
        PlayerTalants.LvlSpeed = (10, 0, 0);
        Assert.Equal(-1, PlayerTalants.LvlSpeed.talant);
        PlayerTalants.LvlIntellect = (5, 0, 0);
        Assert.Equal(-1, PlayerTalants.LvlIntellect.talant);
        PlayerTalants.LvlLucky = (3, 0, 0);
        Assert.Equal((3, 5, 4), PlayerTalants.LvlLucky);
        Assert.True(PlayerTalants.IsLevelUpgrade(6, 4));
        Assert.False(PlayerTalants.IsLevelUpgrade(6, 3));
        PlayerTalants.LvlLucky = (14, 0, 0);
        Assert.Equal(-1, PlayerTalants.LvlLucky.talant);
        // Intellect already reads -1 at level 5 and lucky at 14, while mana at level 50 still
        // gives a bonus of 5 for 3 talents.
        PlayerTalants.LvlMana = (50, 0, 0);
        Assert.Equal((50, 5, 3), PlayerTalants.LvlMana);

        Assert.False(PlayerTalants.IsLevelUpgrade(3, 2));
        Assert.False(PlayerTalants.IsLevelUpgrade(7, 100));
    }

    [Fact]
    public void SkillTreeOpensColoursItsCellsAndAClickUnlocksMaxHp()
    {
        PlayerSkills.SkillsCount = 2;
        PlayerCharacter.Health = 90;
        ScillsInterface skillsScreen = null;
        ToolTip toolTip = null;
        Host.Build(() =>
        {
            var hero = Make("Player");
            hero.AddComponent<Rigidbody2D>();
            hero.AddComponent<SpriteRenderer>();
            var manager = Make("ToolTipPanel").AddComponent<ToolTipManager>().Set("imageSkill", Image("ImageSkill"));
            foreach (string text in new[] { "Name", "Status", "Description", "Price", "Help" })
            {
                manager.Set("txt" + text + "Skills", Text("txt" + text));
            }
            // The tree object starts inactive and shows the skill points in the text named Points.
            var tree = Make("CommonTree", null, false).AddComponent<TreeCommonSkills>().Set("skillsPoint", Text("Points"));
            var cells = Make("Skills", Make("ImageTree", tree.transform).transform).transform;
            // One cell is made per skill type after the first and before MonsterBoost, so the
            // monster skills get no cell; each cell is named after its type, tagged SkillCommon
            // and given an ImageLine0 child.
            foreach (var type in Enum.GetValues(typeof(PlayerSkills.SkillType)).Cast<PlayerSkills.SkillType>().Skip(1).TakeWhile(t => t != PlayerSkills.SkillType.MonsterBoost))
            {
                var cell = Image(type.ToString(), cells).gameObject;
                cell.tag = "SkillCommon";
                Image("ImageLine0", cell.transform);
            }
            // Only MaxHP_1 gets a tooltip, and it costs one point.
            toolTip = cells.Find("MaxHP_1").gameObject.AddComponent<ToolTip>().Set("toolTipManager", manager)
                .Set("nameSkill", "Здоровье I").Set("descriptionSkills", "+50 к здоровью").Set("priceSkills", 1);
            skillsScreen = Make("Scills").AddComponent<ScillsInterface>().Set("toolTipManager", manager)
                .Set("canvasScills", Make("CanvasScills", null, false).AddComponent<Canvas>()).Set("canvasCommonTree", tree.gameObject.AddComponent<Canvas>())
                .Set("controller", hero.AddComponent<PlayerController>()).Set("treeCommonSkills", tree);
        });
        Host.Frame();
        // Opening the screen and then the common tree sets tab 1 and colours the cells from the
        // skills unlocked so far: MaxHP_1 can be unlocked, and MaxHP_2 must wait for it.
        skillsScreen.CanvasActivate();
        skillsScreen.TreeCommon();
        Assert.Equal(1, TabsSkills.IsActivateCanvas);
        Assert.Equal("2", TextOf("Points"));
        Assert.Equal(Color_UI.ColorSkillsCanUnlocked, Find<Image>("MaxHP_1").color);
        Assert.Equal(Color_UI.ColorSkillsCanLocked, Find<Image>("MaxHP_2").color);

        // The pointer data names the tooltip's object as both the entered and the clicked object.
        var pointer = new PointerEventData { pointerEnter = toolTip.gameObject, pointerClick = toolTip.gameObject };
        toolTip.OnPointerEnter(pointer);
        Assert.Equal(("Здоровье I", "Не активирован"), (TextOf("txtName"), TextOf("txtStatus")));
        // The click spends one of the two points and unlocks MaxHP_1, which makes MaxHP_2
        // unlockable and raises health from 90 to the new maximum of 150.
        toolTip.OnPointerClick(pointer);

        Assert.Equal(("1", "Разблокирован"), (TextOf("Points"), TextOf("txtStatus")));
        Assert.Equal(Color_UI.ColorSkillsUnlocked, Find<Image>("MaxHP_1").color);
        Assert.Equal(Color_UI.ColorSkillsCanUnlocked, Find<Image>("MaxHP_2").color);
        Assert.Equal((150f, 150f), (PlayerCharacter.HealthMax, PlayerCharacter.Health));
        // A second click on a skill that is already unlocked shows the already-unlocked help text.
        toolTip.OnPointerClick(pointer);
        Assert.Equal("Навык уже разблокирован!", TextOf("txtHelp"));
    }

    [Fact]
    public void SkillsUnlockOnlyAfterTheirPrerequisitesAndForTheirPoints()
    {
        // PlayerSkills is used here without a scene; SkillsCount is static, so setting it after
        // the constructor still counts.
        var skills = new PlayerSkills();
        PlayerSkills.SkillsCount = 3;
        // SelfHealing is refused even though 1 point is affordable, and MaxHP_1 is refused because
        // its price of 4 is above the 3 points; neither refusal spends anything.
        Assert.False(skills.TryUnlockSkill(PlayerSkills.SkillType.SelfHealing, 1));
        Assert.False(skills.TryUnlockSkill(PlayerSkills.SkillType.MaxHP_1, 4));
        Assert.Equal(3, PlayerSkills.SkillsCount);

        foreach (var type in new[] { PlayerSkills.SkillType.MaxHP_1, PlayerSkills.SkillType.MaxHP_2, PlayerSkills.SkillType.MaxHPAttack_1 })
        {
            Assert.True(skills.TryUnlockSkill(type, 1));
        }
        // Three unlocks at 1 point each use up all 3 points.
        Assert.Equal(0, PlayerSkills.SkillsCount);
        // CanUnlock looks at prerequisites rather than points: SelfHealing stays false here, while
        // MonsterSlimeAttack below turns true with 0 points left.
        Assert.False(skills.CanUnlock(PlayerSkills.SkillType.SelfHealing));
        Assert.Equal(Color_UI.ColorSkillsCanLocked, skills.GetColorSkills(skills.GetSkillRequirement(PlayerSkills.SkillType.SelfHealingMax)));

        Assert.False(skills.CanUnlock(PlayerSkills.SkillType.MonsterSlimeAttack));
        PlayerSkills.SkillsCount = 2;
        // Once the 2 points buy MonsterBoost and MonsterWeakeningHPMax, MonsterSlimeAttack becomes
        // unlockable.
        Assert.True(skills.TryUnlockSkill(PlayerSkills.SkillType.MonsterBoost, 1));
        Assert.True(skills.TryUnlockSkill(PlayerSkills.SkillType.MonsterWeakeningHPMax, 1));
        Assert.True(skills.CanUnlock(PlayerSkills.SkillType.MonsterSlimeAttack));

        PlayerSkills.SkillsCount = 1;
        // A skill that is already unlocked is refused, and its point is kept.
        Assert.False(skills.TryUnlockSkill(PlayerSkills.SkillType.MonsterBoost, 1));
        Assert.Equal(1, PlayerSkills.SkillsCount);
    }

    [Fact]
    public void ExperienceCrossesSeveralLevelsAndStopsAtTheLast()
    {
        // The two events count level-ups and experience updates separately.
        var level = new Level();
        int levelUps = 0, expChanges = 0;
        level.OnLevelChanged += (sender, e) => levelUps++;
        level.OnExperienceChanged += (sender, e) => expChanges++;
        PlayerCharacter.ExpUpgrade = 200;
        // From level 0 with ExpUpgrade at 200, one AddExp crosses two levels: OnLevelChanged fires
        // once per level, OnExperienceChanged fires once, and 30 experience is left over.
        level.AddExp();
        Assert.Equal((2, 30, 2, 1), (PlayerCharacter.Level, PlayerCharacter.Exp, levelUps, expChanges));
        // Here the bar fraction is 30 / 200 = 0.15.
        Assert.Equal(30f / 200, level.GetExpNormalize());

        PlayerCharacter.Level = 8;
        PlayerCharacter.Exp = 0;
        PlayerCharacter.ExpUpgrade = 5000;
        // Level 9 is the last level: the jump from 8 stops there with 4200 left, and a further
        // AddExp changes nothing and raises no event.
        level.AddExp();
        Assert.Equal((9, 4200), (PlayerCharacter.Level, PlayerCharacter.Exp));
        level.AddExp();
        Assert.Equal((9, 4200, 3, 2), (PlayerCharacter.Level, PlayerCharacter.Exp, levelUps, expChanges));
        // At the last level the bar is shown full.
        Assert.Equal(1f, level.GetExpNormalize());
    }
}
