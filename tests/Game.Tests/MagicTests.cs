/*
 * Exercises the magic tree screen, buying and equipping spells in the three slots, slot cooldowns
 * in battle, the heal bonus and the effect-icon hints. It checks the shown texts and PlayerSpell's
 * static slots. Spells come from GameTest.Spell, each on its own object with a fresh attribute
 * asset, and the slot buttons come from MagicSlots, built inside Host.Build. The save test depends
 * on the per-test save folder: spell states written when the map is left are read back by a
 * freshly built map.
 */
using System.Collections.Generic;
using Assets.Characters.Player;
using Assets.Characters.Player.Magic;
using Assets.Characters.Player.Magic.Spell;
using Assets.Characters.Player.Magic.SpellMagic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Assets.Characters.Player.PlayerMagic.DamageMagic;

/// <summary>
/// The magic tree, the spell slots in battle and the hints of the spell effects.
/// </summary>
public class MagicTests : GameTest
{
    private static string TextOf(string name) => Find<TextMeshProUGUI>(name).text;

    /// <summary>
    /// PlayerSpell with an empty magic object, and the slot buttons.
    /// </summary>
    private static PlayerSpell SpellSlots()
    {
        PlayerSpell playerSpell = null;
        Host.Build(() =>
        {
            // The slot buttons and PlayerSpell are built in one scene; the magic object holds no
            // spells, so tests hand spells to PlayerSpell directly.
            MagicSlots();
            playerSpell = Make("PlayerSpell").AddComponent<PlayerSpell>().Set("magic", Make("Magic"));
        });
        return playerSpell;
    }

    [Fact]
    public void MagicTreeBuysEquipsAndTakesOffASpellAndTheSlotButtonFollows()
    {
        MagicClick node = null;
        Host.Build(() =>
        {
            var assets = Make("SpellAssets").AddComponent<SpellAssets>();
            // The number sprite and prefab give an equipped spell's tree node its slot marker,
            // read back below as ImageNumberSlot with sprite "1".
            assets.number1 = new Sprite { name = "1" };
            assets.pfNumberSlot = Host.Prefab(Image("NumberSlot")).transform;
            MagicSlots();
            var magic = Make("Magic");
            // Fireball costs 100 and asks for ConditionLevel 2; it sits under the magic object
            // that PlayerSpell is given.
            var fireball = Spell<FireballSpell>("Fireball", price: 100, level: 2);
            fireball.transform.parent = magic.transform;
            fireball.gameObject.AddComponent<Image>();
            var tree = Make("TreeMagic").AddComponent<TreeMagicSkills>()
                .Set("canvasMagicInfo", Make("MagicInfo").AddComponent<Canvas>()).Set("imageMagic", Image("ImageMagic"))
                .Set("playerSpell", Make("PlayerSpell").AddComponent<PlayerSpell>().Set("magic", magic));
            foreach (string text in new[] { "Name", "Level", "Description", "Reqirement", "Rollback", "Price", "Debug" })
            {
                tree.Set("magic" + text, Text("magic" + text));
            }
            foreach (string button in new[] { "Price", "Use" })
            {
                var buttonObject = Image("button" + button).gameObject;
                buttonObject.AddComponent<Button>();
                Text("Text", buttonObject.transform);
                tree.Set("button" + button, buttonObject);
            }
            // MagicClick on the spell's own object makes that object the tree node, and the node
            // is coloured by the slot state.
            node = fireball.gameObject.AddComponent<MagicClick>().Set("treeMagicSkills", tree);
        });
        Host.Frame();
        var tree = Find<TreeMagicSkills>("TreeMagic");
        Assert.Equal(Color_UI.ColorMagicSlotIsNotOccupied, node.GetComponent<Image>().color);

        // Null pointer data is accepted, and the click opens the info panel with the spell's name,
        // level and price.
        node.OnPointerClick(null);
        Assert.True(Find<Canvas>("MagicInfo").gameObject.activeSelf);
        Assert.Equal(("Fireball", "2", "100"), (TextOf("magicName"), TextOf("magicLevel"), TextOf("magicPrice")));
        // A spell that has not been bought cannot be equipped, so Slot1 stays empty.
        tree.UseSlotMagic();
        Assert.Null(PlayerSpell.Slot1);

        // At Level 0 the level check refuses the purchase; Level 1 already passes ConditionLevel
        // 2, and 150 money pays the price of 100, leaving 50.
        tree.ByMagic();
        Assert.Equal("Недостаточный уровень!", TextOf("magicDebug"));
        PlayerCharacter.Level = 1;
        PlayerCharacter.Money = 150;
        tree.ByMagic();
        Assert.Equal((true, 50), (node.GetComponent<Spells>().AttributeSpell.IsBy, PlayerCharacter.Money));
        Assert.Equal("Куплено", Find<Image>("buttonPrice").transform.Find("Text").GetComponent<TextMeshProUGUI>().text);

        // Equipping takes the first free slot: Slot1 gets Fireball, its button shows the spell
        // icon and the tree node gets a number-1 marker.
        tree.UseSlotMagic();
        Host.Frame();
        Assert.Equal("Первый слот занят!", TextOf("magicDebug"));
        Assert.Same(node.GetComponent<Spells>(), PlayerSpell.Slot1);
        Assert.True(Find<Image>("Slot1").gameObject.activeSelf);
        Assert.Equal("Fireball", Find<Image>("Slot1").sprite.name);
        Assert.Equal("1", node.transform.Find("ImageNumberSlot").GetComponent<Image>().sprite.name);

        // A second UseSlotMagic on the same spell takes it off instead, clearing Slot1 and hiding
        // its button.
        tree.UseSlotMagic();
        // The frame lets the marker's removal take effect before it is looked up.
        Host.Frame();
        Assert.Equal("Предмет снят", TextOf("magicDebug"));
        Assert.Null(PlayerSpell.Slot1);
        Assert.Null(node.transform.Find("ImageNumberSlot"));
        Assert.False(Find<Image>("Slot1").gameObject.activeSelf);
    }

    [Fact]
    public void SpellPurchaseChecksRequirementsThenLevelThenMoney()
    {
        // Fireball, free and at level 0, is the requirement of IceDeath, which costs 30 at
        // ConditionLevel 1.
        var basic = Spell<FireballSpell>("Fireball");
        var strong = Spell<IceDeathSpell>("IceDeath", price: 30, level: 1, basic.AttributeSpell);
        var playerSpell = SpellSlots();
        PlayerCharacter.Money = 10;

        // The checks come in order: first an unbought requirement, then the level (-1 fails and 0
        // passes for ConditionLevel 1), then the money (10 of 30 fails, and exactly 30 succeeds
        // and leaves 0).
        Assert.Equal((false, "Разблокируйте, предыдущую магию!"), playerSpell.SlotBy(strong));
        basic.AttributeSpell.IsBy = true;
        PlayerCharacter.Level = -1;
        Assert.Equal((false, "Недостаточный уровень!"), playerSpell.SlotBy(strong));
        PlayerCharacter.Level = 0;
        Assert.Equal((false, "Недостаточно средств"), playerSpell.SlotBy(strong));
        PlayerCharacter.Money = 30;
        Assert.Equal((true, "Покупка, произошла успешно"), playerSpell.SlotBy(strong));
        Assert.Equal(0, PlayerCharacter.Money);
    }

    [Fact]
    public void SpellsFillTheSlotsInOrderUntilNoneIsFree()
    {
        var playerSpell = SpellSlots();
        string[] answers = { "Первый слот занят!", "Второй слот занят!", "Третий слот занят!", "Нет свободного слота" };
        // Four fresh spells: the first three fill slots 1 to 3 in order, and the fourth finds no
        // free slot.
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(answers[i], playerSpell.SlotUse(Spell<FireballSpell>("Spell" + i)));
        }
        // IsSlotOccupied gives the occupied colour and the slot number, which is 3 for the spell
        // in Slot3.
        Assert.Equal((Color_UI.ColorMagicSlotIsOccupied, 3), PlayerSpell.IsSlotOccupied(PlayerSpell.Slot3));
    }

    [Fact]
    public void APlainSpellWhereABossSpellWasIsNotLocked()
    {
        var playerSpell = SpellSlots();
        var asura = Spell<SwordAsuraSpell>("SwordAsura");
        asura.AttributeSpell.IsBoss = true;
        // A boss spell disables its slot's button.
        playerSpell.SlotUse(asura);
        var slot1 = Find<Image>("Slot1").gameObject;
        Assert.False(slot1.GetComponent<Button>().enabled);

        // Using the same spell again takes it off, so Fireball then lands in slot 1 with the
        // button enabled and TextNotCallback hidden again.
        playerSpell.SlotUse(asura);
        playerSpell.SlotUse(Spell<FireballSpell>("Fireball"));
        Assert.Equal((true, false), (slot1.GetComponent<Button>().enabled, slot1.transform.Find("TextNotCallback").gameObject.activeSelf));
    }

    /// <summary>
    /// The map with fresh Lighting and UraganIce spells under the magic object, as each scene load gives them.
    /// </summary>
    private static (Spells, Spells, MapScene) MapWithSpells()
    {
        Spells lighting = null, uragan = null;
        var map = MapScene.Build(scene =>
        {
            var magic = Make("Magic");
            lighting = Spell<LightingSpell>("Lighting");
            uragan = Spell<UraganIceSpell>("UraganIce");
            // Both spells sit under the magic object handed to PlayerSpell; their attribute assets
            // are new on each build, so any bought or equipped state they show must come from the
            // save.
            lighting.transform.parent = uragan.transform.parent = magic.transform;
            Make("PlayerSpell").AddComponent<PlayerSpell>().Set("magic", magic);
            MagicSlots();
        });
        // One frame runs before the spells are returned, and by then they carry the saved state.
        Host.Frame();
        return (lighting, uragan, map);
    }

    [Fact]
    public void BoughtAndEquippedSpellsComeBackFromTheSave()
    {
        // The Menu scene is registered with no builder, so loading it builds nothing.
        Host.RegisterScene("Menu", null);
        var (lighting, uragan, map) = MapWithSpells();
        var playerSpell = Find<PlayerSpell>("PlayerSpell");
        foreach (Spells spell in new[] { lighting, uragan })
        {
            // Both spells have price and level 0, so buying them needs no money; they go to slots
            // 1 and 2.
            Assert.True(playerSpell.SlotBy(spell).Item1);
            playerSpell.SlotUse(spell);
        }
        // Leaving the map, with the frame that carries out the load, writes the save that the
        // second map reads back.
        map.Menu.QuitScene();
        Host.Frame();

        (lighting, uragan, _) = MapWithSpells();
        // The new spell objects come back bought and equipped, in the same slots as before.
        Assert.Equal((true, true, true, true), (lighting.AttributeSpell.IsBy, uragan.AttributeSpell.IsBy, lighting.AttributeSpell.IsUse, uragan.AttributeSpell.IsUse));
        Assert.Same(lighting, PlayerSpell.Slot1);
        Assert.Same(uragan, PlayerSpell.Slot2);
        // A restored slot works like a live one: using lighting again takes it off, and Slot3 was
        // never filled.
        Assert.Equal("Предмет снят", Find<PlayerSpell>("PlayerSpell").SlotUse(lighting));
        Assert.Null(PlayerSpell.Slot3);
    }

    [Fact]
    public void SlotActivatesItsSpellCountsItsCooldownAndFollowsTheTurn()
    {
        // The slots are filled before the build, so MagicSlot shows them from the start: Fireball
        // in slot 1, the boss SwordAsura in slot 2 and slot 3 empty.
        PlayerSpell.Slot1 = Spell<FireballSpell>("Fireball");
        PlayerSpell.Slot2 = Spell<SwordAsuraSpell>("SwordAsura");
        PlayerSpell.Slot2.AttributeSpell.IsBoss = true;
        MagicSlot slots = null;
        Host.Build(() => slots = MagicSlots());
        var slot1 = Find<Image>("Slot1").gameObject;
        var slot2 = Find<Image>("Slot2").gameObject;
        // A boss spell's slot shows TextNotCallback and has its button disabled, and an empty
        // slot's button is hidden.
        Assert.True(slot2.transform.Find("TextNotCallback").gameObject.activeSelf);
        Assert.False(slot2.GetComponent<Button>().enabled);
        Assert.False(Find<Image>("Slot3").gameObject.activeSelf);

        // Activation logs the spell and starts the cooldown at its Rollback of 2, locking the
        // button.
        slots.MagicSlot1();
        var cooldown = slot1.transform.Find("Callback/Text").GetComponent<TextMeshProUGUI>();
        Assert.Contains("Активация Fireball", Log);
        Assert.Equal(("2", false), (cooldown.text, slot1.GetComponent<Button>().interactable));
        // Each Host.Frame(1) here lowers the count by one: first 2, then 1, then an empty text
        // with the button usable and the overlay hidden.
        Host.Frame(1);
        Assert.Equal("1", cooldown.text);
        // Enabling the buttons while the count is running still leaves this slot locked.
        slots.isEnabledButtonMagic(true);
        Assert.False(slot1.GetComponent<Button>().interactable);
        Host.Frame(1);
        Assert.Equal(("", true, false), (cooldown.text, slot1.GetComponent<Button>().interactable, slot1.transform.Find("Callback").gameObject.activeSelf));

        // Disabling locks the slot even with no cooldown left.
        slots.isEnabledButtonMagic(false);
        Assert.False(slot1.GetComponent<Button>().interactable);
    }

    [Fact]
    public void HealthBonusHealsWithinTheMaximum()
    {
        var magicUse = Make("Magic").AddComponent<MagicUse>();
        var heal = new PlayerMagic.MagicInfo();
        // A heal of 25 from 90 health stops at the HealthMax of 100 that GameTest sets.
        heal.DamageMagic.magicInfoTypeAndDamageProc[MagicInfoType.Health] = 25;
        PlayerCharacter.Health = 90;
        Assert.True(magicUse.SpellActivateBonus(heal, true, 1));
        Assert.Equal(100, PlayerCharacter.Health);

        // The same heal with false as the second argument is refused, and so is a MagicInfo with
        // no effect set.
        Assert.False(magicUse.SpellActivateBonus(heal, false, 1));
        Assert.False(magicUse.SpellActivateBonus(new PlayerMagic.MagicInfo(), true, 1));
    }

    [Fact]
    public void HoveringAnEffectIconShowsItsDescription()
    {
        var canvas = Make("DamageMagicCanvas").AddComponent<Canvas>();
        // The canvas and text are never passed to the hint, only tagged; the canvas starts
        // disabled.
        canvas.tag = "DamageMagicCanvas";
        canvas.enabled = false;
        var text = Text("DamageMagicText");
        text.tag = "DamageMagicText";
        var icon = Image("Icon");
        // The sprite name selects the effect: Freezing gives its own description, and an unknown
        // name gives the description of None.
        icon.sprite = new Sprite { name = "Freezing" };
        // On hover, the Rollback child's text is copied into the shown rollback text.
        Text("Rollback", icon.transform).text = "3";
        var rollback = Text("RollbackShown");
        var hint = icon.gameObject.AddComponent<DamageMagicEnter>().Set("isPVP", true).Set("textRollback", rollback);
        var pointer = new PointerEventData { pointerEnter = icon.gameObject };

        hint.OnPointerEnter(pointer);
        Assert.True(canvas.enabled);
        Assert.Equal(GetDescriptionMagicInfoType(MagicInfoType.Freezing), text.text);
        Assert.Equal("3", rollback.text);
        // Leaving the icon disables the canvas again.
        hint.OnPointerExit(pointer);
        Assert.False(canvas.enabled);

        icon.sprite = new Sprite { name = "Unknown" };
        hint.OnPointerEnter(pointer);
        Assert.Equal(GetDescriptionMagicInfoType(MagicInfoType.None), text.text);
    }
}
