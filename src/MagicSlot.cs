/*
 * Runs the three spell slot buttons and their cooldown overlays. Awake publishes the component as
 * Instance and binds the buttons to PlayerSpell.Slot1 to Slot3, and UpdateSlot shows, hides or
 * locks a button for the spell it holds. Pressing a slot activates its spell and shows the
 * button's Callback child, whose Text holds the seconds left. For non-boss spells a coroutine
 * counts that down once a second until the text is emptied; boss spells count down only when an
 * UpdateCallbackTime overload is called.
 */
using Assets;
using Assets.Characters.Player;
using Assets.Characters.Player.Magic;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MagicSlot : MonoBehaviour
{
    // здесь хранятся объекты для начального значения списка listSlotButton
    [Header("Объект: слота маны 1")]
    [Header("При нажатие галочки включен режим отката для босса")]
    [SerializeField] private GameObject buttonSlot1;

    [Header("Объект: слота маны 2")]
    [Header("При нажатие галочки включен режим отката для босса")]
    [SerializeField] private GameObject buttonSlot2;

    [Header("Объект: слота маны 3")]
    [Header("При нажатие галочки включен режим отката для босса")]
    [SerializeField] private GameObject buttonSlot3;

    public static MagicSlot Instance { get; private set; }

    private IMagicSpell magicSpell;
    private const string TextNotCallback = "TextNotCallback";

    // буду заполнять все данные в методе InitMagicSlot(), чтобы не ругался о том какие данные активируются в методе Start
    private List<GameObject> listSlotButton = new List<GameObject>();
    /// <summary>
    /// Paired by index with listSlotButton, 0 to 2 for slots 1 to 3, and holds the Slot values read
    /// at the first InitMagicSlot call; UpdateCallbackTime() relies on this pairing.
    /// </summary>
    private List<Spells> listSlotSpells = new List<Spells>();

    private void Awake()
    {
        Instance = this;
        InitMagicSlot();

    }

    private void Start()
    {
        magicSpell = GetComponent<IMagicSpell>();
    }

    /// <summary>
    /// Repeated calls only refresh the buttons, because each list is filled only while it is empty.
    /// </summary>
    public void InitMagicSlot()
    {
        // заполнение слотов
        if (listSlotButton.Count == 0)
        {
            listSlotButton.Add(buttonSlot1);
            listSlotButton.Add(buttonSlot2);
            listSlotButton.Add(buttonSlot3);
        }

        if (listSlotSpells.Count == 0)
        {
            listSlotSpells.Add(PlayerSpell.Slot1);
            listSlotSpells.Add(PlayerSpell.Slot2);
            listSlotSpells.Add(PlayerSpell.Slot3);
        }

        UpdateSlotAll();
    }

    public void UpdateSlot(int slot, Spells spell)
    {
        GameObject button = null;
        // A slot outside 1 to 3 leaves button null, and the call does nothing.
        switch (slot)
        {
            case 1:
                button = buttonSlot1;
                break;
            case 2:
                button = buttonSlot2;
                break;
            case 3:
                button = buttonSlot3;
                break;
        }

        if (button == null)
        {
            return;
        }

        // A null spell hides the button; activeSelf then decides whether the icon and the lock are
        // set.
        button.SetActive(spell != null);

        if (button.activeSelf)
        {
            button.GetComponent<Image>().sprite = spell.AttributeSpell.Icon;

            // Boss spells show the "TextNotCallback" marker and disable the Button component, so
            // they cannot be clicked again; any other spell takes the lock off.
            button.transform.Find(TextNotCallback).gameObject.SetActive(spell.AttributeSpell.IsBoss);
            button.GetComponent<Button>().enabled = !spell.AttributeSpell.IsBoss;
        }
    }

    private void UpdateSlotAll()
    {
        UpdateSlot(1, PlayerSpell.Slot1);
        UpdateSlot(2, PlayerSpell.Slot2);
        UpdateSlot(3, PlayerSpell.Slot3);
    }

    /// <summary>
    /// MagicSlot1 to MagicSlot3 differ only in the slot. The spell is activated, its button enters
    /// cooldown showing Rollback seconds, and non-boss spells get a per-second countdown.
    /// </summary>
    public void MagicSlot1()
    {
        Spells spell = PlayerSpell.Slot1;
        spell.Activate();
        CallbackMagic(buttonSlot1, isCallback: true, spell: spell);

        // если это не босс то показывать время
        if (!spell.AttributeSpell.IsBoss)
        {
            StartCoroutine(UpdateTimeSecond(buttonSlot1, spell: spell));
        }
    }

    public void MagicSlot2()
    {
        Spells spell = PlayerSpell.Slot2;
        spell.Activate();
        CallbackMagic(buttonSlot2, isCallback: true, spell: spell);

        // если это не босс то показывать время
        if (!spell.AttributeSpell.IsBoss)
        {
            StartCoroutine(UpdateTimeSecond(buttonSlot2, spell: spell));
        }
    }

    public void MagicSlot3()
    {
        Spells spell = PlayerSpell.Slot3;
        spell.Activate();
        CallbackMagic(buttonSlot3, isCallback: true, spell: spell);

        // если это не босс то показывать время
        if (!spell.AttributeSpell.IsBoss)
        {
            StartCoroutine(UpdateTimeSecond(buttonSlot3, spell: spell));
        }
    }

    /// <summary>
    /// Each tick waits one second first. With Rollback 3 the text goes 3, 2, 1 and is cleared when
    /// it reaches 0 after three seconds, which ends the loop.
    /// </summary>
    private IEnumerator UpdateTimeSecond(GameObject button, Spells spell)
    {
        do
        {
            yield return new WaitForSeconds(1f);
            UpdateCallbackTime(button, spell);
        } while (button.transform.Find("Callback").Find("Text").GetComponent<TextMeshProUGUI>().text != string.Empty);
    }

    /// <summary>
    /// isCallback true makes the button non-interactable and shows the overlay fully filled with
    /// the button's icon. False hides the overlay and empties the text, which ends the countdown
    /// coroutine.
    /// </summary>
    private void CallbackMagic(GameObject button, bool isCallback, Spells spell = null)
    {
        button.GetComponent<Button>().interactable = !isCallback;
        var colBack = button.transform.Find("Callback");

        colBack.gameObject.SetActive(isCallback);

        colBack.GetComponent<Image>().fillAmount = 1f;
        colBack.GetComponent<Image>().sprite = button.GetComponent<Image>().sprite;
        colBack.Find("Text").GetComponent<TextMeshProUGUI>().text = spell == null ? string.Empty : spell.AttributeSpell.Rollback.ToString();
    }

    // данный метод нужен для обновление время отката магий
    public void UpdateCallbackTime()
    {
        // Advances every slot by one second, pairing each button with the spell at the same index.
        int i = 0;
        foreach (GameObject button in listSlotButton)
        {
            UpdateMagicRollback(button, listSlotSpells[i++]);
        }
    }

    public void UpdateCallbackTime(GameObject buttonSlot, Spells spell)
    {
        UpdateMagicRollback(buttonSlot, spell);
    }

    // чтобы делать обновление не только по первому объекту 
    private void UpdateMagicRollback(GameObject buttonSlot, Spells spell)
    {
        var colBack = buttonSlot.transform.Find("Callback");
        if (colBack == null)
        {
            Debug.Log(" var colBack = buttonSlot.transform.Find(\"Callback\"); вернул null");
            return;
        }


        // Only a visible overlay with numeric text counts down. The fill is seconds / Rollback,
        // e.g. 2 of 3 gives 0.67, and reaching 0 ends the cooldown.
        if (colBack.gameObject.activeSelf)
        {
            var text = colBack.Find("Text").GetComponent<TextMeshProUGUI>();
            if (int.TryParse(text.text, out int seconds))
            {
                seconds--;
                colBack.GetComponent<Image>().fillAmount = (seconds * 1f) / spell.AttributeSpell.Rollback;
                text.text = seconds.ToString();
                if (seconds == 0)
                {
                    CallbackMagic(buttonSlot, isCallback: false);
                }
            }
        }
    }

    private bool InitMagic(PlayerMagic.MagicInfo magicInfo, int slot)
    {
        return magicSpell.SpellActivateBonus(magicInfo, true, slot);
    }

    // при откате, до момента нажатия на условие в setactive(), при выборе проблемы получаем что кнопка interactable не меняет значения сразу, поэтому приходиться менять цвет также в условие setActive() для устранения проблемы
    public void isEnabledButtonMagic(bool isAttackPlayer)
    {
        // Buttons in cooldown stay non-interactable whatever isAttackPlayer says, and the others
        // follow it. A button with no Callback child ends the loop, leaving later buttons as they
        // were.
        foreach (GameObject button in listSlotButton)
        {
            var back = button.transform.Find("Callback");
            if (back == null)
            {
                Debug.Log("Callback не найден");
                return;
            }

            if (back.gameObject.activeSelf)
            {
                button.GetComponent<Button>().interactable = false;
            }
            else
            {
                button.GetComponent<Button>().interactable = isAttackPlayer;
            }
        }
    }
}
