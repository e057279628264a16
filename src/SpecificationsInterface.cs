/*
 * A character stat upgrade screen lets the player spend talent points on six stats, previews each
 * result, and then either commits or rolls back the choices. Pending spending lives in talantTemp
 * and in a Player object fetched on activation. The per-stat level tuples in PlayerTalants,
 * however, are advanced at once and snapshotted into the lvl fields so ResetUpgrade can restore
 * them. EnterUpgrade copies the player's stats into PlayerCharacter and the remaining talents into
 * PlayerTalants.CountTalant, then re-snapshots. CanvasActivate must run before any upgrade or
 * hover handler, because they all use the player it fetches; it also toggles the tab index that
 * TabsSkills reads every frame.
 */
using System.Collections.Generic;
using Assets.Characters.Player;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Each stat is described by a PlayerTalants tuple: the first item is the stored level, the second
/// is the amount added to the stat, and the third is the talent price, with a price of -1 marking
/// the stat as maxed. Mana is the exception and counts as maxed once Mana reaches
/// PlayerCharacter.ManaMax.
/// </summary>
public class SpecificationsInterface : MonoBehaviour
{
    #region Поля

    //Главный canvas
    [SerializeField] private Canvas canvasSpecific;

    //Текст талантов
    [SerializeField] private TextMeshProUGUI txtTalant;

    /// <summary>
    /// CharacterHelp fills this with the hovered stat's name, and fills the three texts below with
    /// its level, price and description.
    /// </summary>
    [SerializeField] private TextMeshProUGUI txtTypeCharacter;

    [SerializeField] private TextMeshProUGUI txtLevelCharacter;

    [SerializeField] private TextMeshProUGUI txtLevelCharacterPrice;

    [SerializeField] private TextMeshProUGUI txtDescriptionCharacter;

    //Уровни характеристик
    private int lvlAttack, lvlDefence, lvlMana, lvlSpeed, lvlIntellect, lvlLucky;

    /// <summary>
    /// CharacterHelp indexes this list by its positionListCharacter argument, so the order must
    /// stay attack, defence, mana, speed, intellect, luck to match indices 0 to 5.
    /// </summary>
    private List<string> listDescription = new List<string>()
    {
        "Атака - насколько сильно вы бьете монстра. Если атака будет меньше защиты монстра, то вы не пробьете его и тем самым потеряете время.",
        "Защита - блокирует урон от атак, чем выше защита тем сложнее умереть.",
        "Мана - основа жизни, с помощью нее вы можете наносить сильные заклинания и большой урон врагу.",
        "Скорость - насколько быстро вы будете убегать от сильных врагов, а также путешествовать в этом чудесном мире!",
        "Интеллект - решает выши возможности при битве с монстром, чем вы умнее тем больше вы сможете.\n\rНо быть слишком умным, не всегда хорошо.",
        "Удача - забавный фактор, может помочь в любом месте.",
    };

    //Кнопки
    [SerializeField] private GameObject attackButton;

    /// <summary>
    /// Each stat pairs a button object with a text showing the current value, an arrow, and either
    /// the value after one more upgrade or MAX. The button object must carry an Image, whose color
    /// Update sets and the upgrade methods test, and a Button, whose interactable flag is cleared
    /// once the stat is maxed.
    /// </summary>
    [SerializeField] private TextMeshProUGUI txtAttack;

    [SerializeField] private GameObject defenceButton;

    [SerializeField] private TextMeshProUGUI txtDefense;

    [SerializeField] private GameObject manaButton;

    [SerializeField] private TextMeshProUGUI txtMana;

    [SerializeField] private GameObject speedButton;

    [SerializeField] private TextMeshProUGUI txtSpeed;

    [SerializeField] private GameObject intellectButton;

    [SerializeField] private TextMeshProUGUI txtIntellect;

    [SerializeField] private GameObject luckyButton;

    [SerializeField] private TextMeshProUGUI txtLucky;


    //Класс для работы с персонажем
    private Player player;

    //Талант
    private int talantTemp;

    //Для удобного просмотра кода
    private string MAX = "MAX";

    #endregion Поля

    /// <summary>
    /// Shows the pending talent count and colors each stat button by PlayerTalants.IsLevelUpgrade,
    /// using indices 1 to 6 in the listDescription order. Because all six buttons are repainted
    /// every frame, the Active color an upgrade method sets lasts only until the next frame, and
    /// the Block color written here is what those methods check before spending.
    /// </summary>
    private void Update()
    {
        txtTalant.text = talantTemp.ToString();
        attackButton.GetComponent<Image>().color = PlayerTalants.IsLevelUpgrade(1, talantTemp)
            ? Color_UI.ColorSpeceficDefault
            : Color_UI.ColorSpeceficBlock;
        defenceButton.GetComponent<Image>().color = PlayerTalants.IsLevelUpgrade(2, talantTemp)
            ? Color_UI.ColorSpeceficDefault
            : Color_UI.ColorSpeceficBlock;
        manaButton.GetComponent<Image>().color = PlayerTalants.IsLevelUpgrade(3, talantTemp)
            ? Color_UI.ColorSpeceficDefault
            : Color_UI.ColorSpeceficBlock;
        speedButton.GetComponent<Image>().color = PlayerTalants.IsLevelUpgrade(4, talantTemp)
            ? Color_UI.ColorSpeceficDefault
            : Color_UI.ColorSpeceficBlock;
        intellectButton.GetComponent<Image>().color = PlayerTalants.IsLevelUpgrade(5, talantTemp)
            ? Color_UI.ColorSpeceficDefault
            : Color_UI.ColorSpeceficBlock;
        luckyButton.GetComponent<Image>().color = PlayerTalants.IsLevelUpgrade(6, talantTemp)
            ? Color_UI.ColorSpeceficDefault
            : Color_UI.ColorSpeceficBlock;
    }

    /// <summary>
    /// Пользователь нажал кнопку скиллов находясь на карте
    /// </summary>
    public void CanvasActivate()
    {
        // Upgrades left unconfirmed when the screen last closed or reopened are undone first.
        if (player != null) ResetUpgrade();

        // The new Player is used only to call GetPlayer in InitPlayer, whose result replaces it
        // with the current character's stats.
        player = new Player();

        InitPlayer();

        //Талант
        talantTemp = PlayerTalants.CountTalant;

        // Texts are drawn after InitPlayer because they read the fetched player's stats.
        InitTextCharacter();

        // This toggles the tab. If the stat canvas is hidden, index 0 makes TabsSkills show it on
        // its next Update; if it is already shown, -1 makes TabsSkills hide every tab canvas.
        TabsSkills.IsActivateCanvas = !canvasSpecific.gameObject.activeSelf ? 0 : -1;
    }

    #region Методы

    /// <summary>
    /// Fetches the character into player and snapshots each stat's current level from
    /// PlayerTalants. ResetUpgrade writes these snapshots back, so calling this again after
    /// EnterUpgrade makes the committed levels the new reset point.
    /// </summary>
    private void InitPlayer()
    {
        player = player.GetPlayer();

        //Получаем уровень характеристик у страницы сохранения
        lvlAttack = PlayerTalants.LvlAttack.Item1;
        lvlDefence = PlayerTalants.LvlDefence.Item1;
        lvlMana = PlayerTalants.LvlMana.Item1;
        lvlSpeed = PlayerTalants.LvlSpeed.Item1;
        lvlIntellect = PlayerTalants.LvlIntellect.Item1;
        lvlLucky = PlayerTalants.LvlLucky.Item1;

        //Проверяем все ли кнопки активны
        IsButtonValidate();
    }

    /// <summary>
    /// Инициализируем текст характеристик
    /// </summary>
    private void InitTextCharacter()
    {
        // The tuple's second item is the increase, and MAX replaces the preview once the price is
        // -1; for example, Attack 10 with an increase of 3 reads 10->13.
        txtAttack.text =
            $"{player.Attack}->{(PlayerTalants.LvlAttack.Item3 != -1 ? player.Attack + PlayerTalants.LvlAttack.Item2 : MAX)}";
        // P0 multiplies by 100 and rounds to a whole percent, so a Defense of 0.15 with an
        // increase of 0.05 reads as 15 percent then 20 percent, with spacing and sign set by the
        // current culture.
        txtDefense.text =
            $"{player.Defense:P0}->{(PlayerTalants.LvlDefence.Item3 != -1 ? $"{(player.Defense + PlayerTalants.LvlDefence.Item2):P0}" : MAX)}";
        // Mana is judged against PlayerCharacter.ManaMax instead of a -1 price, the same rule that
        // IsButtonValidate and ManaUpgrade use.
        txtMana.text =
            $"{player.Mana}->{(player.Mana < PlayerCharacter.ManaMax ? player.Mana + PlayerTalants.LvlMana.Item2 : MAX)}";
        txtSpeed.text =
            $"{player.Speed}->{(PlayerTalants.LvlSpeed.Item3 != -1 ? player.Speed + PlayerTalants.LvlSpeed.Item2 : MAX)}";
        txtIntellect.text =
            $"{player.Intellect}->{(PlayerTalants.LvlIntellect.Item3 != -1 ? player.Intellect + PlayerTalants.LvlIntellect.Item2 : MAX)}";
        // Luck gets a literal percent sign, without the scaling that Defense gets from P0.
        txtLucky.text =
            $"{player.Lucky}%->{(PlayerTalants.LvlLucky.Item3 != -1 ? $"{(player.Lucky + PlayerTalants.LvlLucky.Item2)}%" : MAX)}";
    }

    /// <summary>
    /// Наводим на атаку
    /// </summary>
    public void MouseEventEnterCharacterAttack()
    {
        // Passes the next level's talent cost, or MAX when the stat cannot rise further; index 0
        // selects the attack description.
        CharacterHelp(PlayerTalants.LvlAttack.Item1, "Атака", 0, PlayerTalants.LvlAttack.Item3 == -1 ? MAX : $"{PlayerTalants.LvlAttack.Item3}");
    }

    /// <summary>
    /// Наводим на защиту
    /// </summary>
    public void MouseEventEnterCharacterDefence()
    {
        CharacterHelp(PlayerTalants.LvlDefence.Item1, "Защита", 1, PlayerTalants.LvlDefence.Item3 == -1 ? MAX : $"{PlayerTalants.LvlDefence.Item3}");
    }

    /// <summary>
    /// Наводим на Ману
    /// </summary>
    public void MouseEventEnterCharacterMana()
    {
        // Mana decides MAX from the player's current Mana, so this needs CanvasActivate to have
        // set player first.
        CharacterHelp(PlayerTalants.LvlMana.Item1, "Мана", 2, player.Mana >= PlayerCharacter.ManaMax ? MAX : $"{PlayerTalants.LvlMana.Item3}");
    }

    /// <summary>
    /// Наводим на скорость
    /// </summary>
    public void MouseEventEnterCharacterSpeed()
    {
        CharacterHelp(PlayerTalants.LvlSpeed.Item1, "Скорость", 3, PlayerTalants.LvlSpeed.Item3 == -1 ? MAX : $"{PlayerTalants.LvlSpeed.Item3}");
    }

    /// <summary>
    /// Наводим на интеллект
    /// </summary>
    public void MouseEventEnterCharacterIntellect()
    {
        CharacterHelp(PlayerTalants.LvlIntellect.Item1, "Интеллект", 4, PlayerTalants.LvlIntellect.Item3 == -1 ? MAX : $"{PlayerTalants.LvlIntellect.Item3}");
    }

    /// <summary>
    /// Наводим на удачу
    /// </summary>
    public void MouseEventEnterCharacterLucky()
    {
        CharacterHelp(PlayerTalants.LvlLucky.Item1, "Удача", 5, PlayerTalants.LvlLucky.Item3 == -1 ? MAX : $"{PlayerTalants.LvlLucky.Item3}");
    }

    /// <summary>
    /// Вызываем подсказку при наведении
    /// </summary>
    /// <param name="lvl"></param>
    /// <param name="textType"></param>
    /// <param name="positionListCharacter"></param>
    private void CharacterHelp(int lvl, string textType, int positionListCharacter, string price)
    {
        // The level shown is one higher than the stored value, so stored level 0 shows as 1; after
        // an upgrade the handlers pass the new stored level.
        txtLevelCharacter.text = $"{lvl + 1} уровень";
        txtLevelCharacterPrice.text = price;
        txtTypeCharacter.text = textType;
        txtDescriptionCharacter.text = listDescription[positionListCharacter];
    }

    #endregion Методы

    #region Характеристики User_3d_CharacterData

    /// <summary>
    /// Прокачка атаки
    /// </summary>
    public void AttackUpgrade()
    {
        // Spending is refused when Update last colored this button as blocked, which happens when
        // IsLevelUpgrade rejects the pending talent count.
        if (attackButton.GetComponent<Image>().color == Color_UI.ColorSpeceficBlock) return;

        // Only the pending count drops, and PlayerTalants.CountTalant stays unchanged until
        // EnterUpgrade. Example: 5 pending talents, price 2, increase 3 and Attack 10 leave 3
        // talents and Attack 13.
        talantTemp -= PlayerTalants.LvlAttack.Item3;
        attackButton.GetComponent<Image>().color = Color_UI.ColorSpeceficActive;
        player.Attack += PlayerTalants.LvlAttack.Item2;
        // PlayerTalants changes right away. The lines below read the tuple back, so the next
        // increase and price come from what PlayerTalants holds after this assignment, not from
        // the zeros written. Undoing it relies on the lvlAttack snapshot.
        PlayerTalants.LvlAttack = (PlayerTalants.LvlAttack.Item1 + 1, 0, 0);

        txtAttack.text = $"{player.Attack}->";

        // A price of -1 after the level-up means the stat is now maxed, so the button is disabled
        // and the hover panel shows MAX.
        if (PlayerTalants.LvlAttack.Item3 == -1)
        {
            txtAttack.text += $"{MAX}";
            attackButton.GetComponent<Button>().interactable = false;
            CharacterHelp(PlayerTalants.LvlAttack.Item1, "Атака", 0, MAX);
        }
        else
        {
            txtAttack.text += (player.Attack + PlayerTalants.LvlAttack.Item2).ToString();
            CharacterHelp(PlayerTalants.LvlAttack.Item1, "Атака", 0, $"{PlayerTalants.LvlAttack.Item3}");
        }
    }

    /// <summary>
    /// Прокачка защиты
    /// </summary>
    public void DefenceUpgrade()
    {
        if (defenceButton.GetComponent<Image>().color == Color_UI.ColorSpeceficBlock) return;

        talantTemp -= PlayerTalants.LvlDefence.Item3;
        defenceButton.GetComponent<Image>().color = Color_UI.ColorSpeceficActive;
        player.Defense += PlayerTalants.LvlDefence.Item2;
        // As with attack, the level advances in PlayerTalants immediately, and the following reads
        // take the next increase and price from the updated tuple.
        PlayerTalants.LvlDefence = (PlayerTalants.LvlDefence.Item1 + 1, 0, 0);

        txtDefense.text = $"{player.Defense:P0}->";

        if (PlayerTalants.LvlDefence.Item3 == -1)
        {
            txtDefense.text += $"{MAX}";
            defenceButton.GetComponent<Button>().interactable = false;
            CharacterHelp(PlayerTalants.LvlDefence.Item1, "Защита", 1, MAX);
        }
        else
        {
            // The preview keeps the same P0 percent format as InitTextCharacter, so both texts
            // look alike.
            txtDefense.text += $"{(player.Defense + PlayerTalants.LvlDefence.Item2):P0}";
            CharacterHelp(PlayerTalants.LvlDefence.Item1, "Защита", 1, $"{PlayerTalants.LvlDefence.Item3}");
        }
    }

    /// <summary>
    /// Прокачка маны
    /// </summary>
    public void ManaUpgrade()
    {
        if (manaButton.GetComponent<Image>().color == Color_UI.ColorSpeceficBlock) return;

        talantTemp -= PlayerTalants.LvlMana.Item3;
        manaButton.GetComponent<Image>().color = Color_UI.ColorSpeceficActive;
        player.Mana += PlayerTalants.LvlMana.Item2;
        PlayerTalants.LvlMana = (PlayerTalants.LvlMana.Item1 + 1, 0, 0);

        txtMana.text = $"{player.Mana}->";

        // Unlike the other stats, mana is capped by comparing the new Mana with
        // PlayerCharacter.ManaMax rather than by a -1 price.
        if (player.Mana >= PlayerCharacter.ManaMax)
        {
            txtMana.text += $"{MAX}";
            manaButton.GetComponent<Button>().interactable = false;
            CharacterHelp(PlayerTalants.LvlMana.Item1, "Мана", 2, MAX);
        }
        else
        {
            txtMana.text += (player.Mana + PlayerTalants.LvlMana.Item2).ToString();

            CharacterHelp(PlayerTalants.LvlMana.Item1, "Мана", 2, $"{PlayerTalants.LvlMana.Item3}");
        }
    }

    /// <summary>
    /// Прокачка скорости
    /// </summary>
    public void SpeedUpgrade()
    {
        if (speedButton.GetComponent<Image>().color == Color_UI.ColorSpeceficBlock) return;

        talantTemp -= PlayerTalants.LvlSpeed.Item3;
        speedButton.GetComponent<Image>().color = Color_UI.ColorSpeceficActive;
        // Speed is raised through SetSpeed but read back through Speed for the texts.
        player.SetSpeed += PlayerTalants.LvlSpeed.Item2;
        PlayerTalants.LvlSpeed = (PlayerTalants.LvlSpeed.Item1 + 1, 0, 0);

        txtSpeed.text = $"{player.Speed}->";

        if (PlayerTalants.LvlSpeed.Item3 == -1)
        {
            txtSpeed.text += $"{MAX}";
            speedButton.GetComponent<Button>().interactable = false;
            CharacterHelp(PlayerTalants.LvlSpeed.Item1, "Скорость", 3, MAX);
        }
        else
        {
            txtSpeed.text += (player.Speed + PlayerTalants.LvlSpeed.Item2).ToString();

            CharacterHelp(PlayerTalants.LvlSpeed.Item1, $"Cкорость", 3, $"{PlayerTalants.LvlSpeed.Item3}");
        }
    }

    /// <summary>
    /// Прокачка интеллекта
    /// </summary>
    public void IntellectUpgrade()
    {
        if (intellectButton.GetComponent<Image>().color == Color_UI.ColorSpeceficBlock) return;

        talantTemp -= PlayerTalants.LvlIntellect.Item3;
        intellectButton.GetComponent<Image>().color = Color_UI.ColorSpeceficActive;
        // Intellect is raised through SetIntellect and read back through Intellect.
        player.SetIntellect += PlayerTalants.LvlIntellect.Item2;
        PlayerTalants.LvlIntellect = (PlayerTalants.LvlIntellect.Item1 + 1, 0, 0);

        txtIntellect.text = $"{player.Intellect}->";

        if (PlayerTalants.LvlIntellect.Item3 == -1)
        {
            txtIntellect.text += $"{MAX}";
            intellectButton.GetComponent<Button>().interactable = false;
            CharacterHelp(PlayerTalants.LvlIntellect.Item1, "Интеллект", 4, MAX);
        }
        else
        {
            txtIntellect.text += (player.Intellect + PlayerTalants.LvlIntellect.Item2).ToString();
            CharacterHelp(PlayerTalants.LvlIntellect.Item1, "Интеллект", 4, $"{PlayerTalants.LvlIntellect.Item3}");
        }
    }

    /// <summary>
    /// Прокачка удачи
    /// </summary>
    public void LuckyUpgrade()
    {
        if (luckyButton.GetComponent<Image>().color == Color_UI.ColorSpeceficBlock) return;

        talantTemp -= PlayerTalants.LvlLucky.Item3;
        luckyButton.GetComponent<Image>().color = Color_UI.ColorSpeceficActive;
        // Luck is raised through SetLucky and read back through Lucky, and its texts add a literal
        // percent sign.
        player.SetLucky += PlayerTalants.LvlLucky.Item2;
        PlayerTalants.LvlLucky = (PlayerTalants.LvlLucky.Item1 + 1, 0, 0);

        txtLucky.text = $"{player.Lucky}%->";

        if (PlayerTalants.LvlLucky.Item3 == -1)
        {
            txtLucky.text += $"{MAX}";
            luckyButton.GetComponent<Button>().interactable = false;
            CharacterHelp(PlayerTalants.LvlLucky.Item1, "Удача", 5, MAX);
        }
        else
        {
            txtLucky.text += $"{(player.Lucky + PlayerTalants.LvlLucky.Item2)}%";

            CharacterHelp(PlayerTalants.LvlLucky.Item1, "Удача", 5, $"{PlayerTalants.LvlLucky.Item3}");
        }
    }

    /// <summary>
    /// Пользователь нажал кнопку сброса
    /// </summary>
    public void ResetUpgrade()
    {
        //Вносим все данные в локальные переменные
        PlayerTalants.LvlAttack = (lvlAttack, 0, 0);
        // Defence and speed tuples hold float increases, hence 0f. Every tuple gets back its
        // snapshotted level with zero increase and price, which drops any upgrade made since the
        // last InitPlayer.
        PlayerTalants.LvlDefence = (lvlDefence, 0f, 0);
        PlayerTalants.LvlMana = (lvlMana, 0, 0);
        PlayerTalants.LvlSpeed = (lvlSpeed, 0f, 0);
        PlayerTalants.LvlIntellect = (lvlIntellect, 0, 0);
        PlayerTalants.LvlLucky = (lvlLucky, 0, 0);

        //Сбрасываем временное количество талантов
        talantTemp = PlayerTalants.CountTalant;

        //Получаем перс
        player = player.GetPlayer();

        // Re-enables buttons that an upgrade disabled on reaching MAX, judging from the restored
        // tuples and the refetched player's mana.
        IsButtonValidate();

        //Инициализируем текст
        InitTextCharacter();
    }

    /// <summary>
    /// Commits pending changes: the remaining talents become the stored count, and the player's six
    /// stats are written to PlayerCharacter. PlayerTalants already holds the new levels, so
    /// InitPlayer afterwards only refetches the player and re-snapshots them, making this the point
    /// a later reset returns to.
    /// </summary>
    public void EnterUpgrade()
    {
        PlayerTalants.CountTalant = talantTemp;

        //Задаем значения изменений
        PlayerCharacter.Attack = player.Attack;
        PlayerCharacter.Defense = player.Defense;
        PlayerCharacter.Speed = player.Speed;
        PlayerCharacter.Mana = player.Mana;
        PlayerCharacter.Intellect = player.Intellect;
        PlayerCharacter.Lucky = player.Lucky;

        InitPlayer();

        InitTextCharacter();
    }

    #endregion Характеристики

    /// <summary>
    /// Only the interactable flags change here, and colors are left to Update. A button becomes
    /// non-interactable when its stat's price is -1 or, for mana, when Mana has reached ManaMax.
    /// </summary>
    private void IsButtonValidate()
    {
        attackButton.GetComponent<Button>().interactable = PlayerTalants.LvlAttack.Item3 != -1;
        defenceButton.GetComponent<Button>().interactable = PlayerTalants.LvlDefence.Item3 != -1;
        manaButton.GetComponent<Button>().interactable = player.Mana < PlayerCharacter.ManaMax;
        speedButton.GetComponent<Button>().interactable = PlayerTalants.LvlSpeed.Item3 != -1;
        intellectButton.GetComponent<Button>().interactable = PlayerTalants.LvlIntellect.Item3 != -1;
        luckyButton.GetComponent<Button>().interactable = PlayerTalants.LvlLucky.Item3 != -1;
    }
}
