/*
 * Shows the info panel for a spell in the magic skill tree. EnterMagicInfo, called from a clicked
 * icon, stores the spell and that icon's refresh event. It fills the panel texts and button
 * states, shows the panel and destroys objects tagged DamagaMagicTag. ByMagic and UseSlotMagic ask
 * PlayerSpell to buy or equip the stored spell, show any message, update the button labels and
 * raise the stored event so the icon redraws. Both buttons rely on EnterMagicInfo having run
 * first, since they use the stored spell.
 */
using Assets.Characters.Player.Magic;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TreeMagicSkills : MonoBehaviour
{
    [SerializeField]
    private Canvas canvasMagicInfo;
    [SerializeField]
    private Image imageMagic;
    [SerializeField]
    private TextMeshProUGUI magicName;
    [SerializeField]
    private TextMeshProUGUI magicLevel;
    [SerializeField]
    private TextMeshProUGUI magicDescription;
    [SerializeField]
    private TextMeshProUGUI magicReqirement;
    [SerializeField]
    private TextMeshProUGUI magicRollback;
    [SerializeField]
    private TextMeshProUGUI magicPrice;
    [SerializeField]
    private TextMeshProUGUI magicDebug;

    [SerializeField]
    private GameObject buttonPrice;
    [SerializeField]
    private GameObject buttonUse;

    [SerializeField]
    private PlayerSpell playerSpell;

#pragma warning disable IDE0052 // Удалить непрочитанные закрытые члены
    private Spells spell;

    /// <summary>
    /// Holds the delegate passed in by the last clicked icon, so invoking it runs that icon's
    /// handlers; it stays null until EnterMagicInfo runs.
    /// </summary>
    private event EventHandler OnChangeAttributeSpell;
#pragma warning restore IDE0052 // Удалить непрочитанные закрытые члены


    private void Start()
    {
        magicDebug.text = string.Empty;
        // Fires only if EnterMagicInfo ran before Start; otherwise the field is still null.
        OnChangeAttributeSpell?.Invoke(this, EventArgs.Empty);
        canvasMagicInfo.gameObject.SetActive(false);
        Debug.LogWarning("DamageMagic тут нужно исправить!!!");
        return;
    }

    public void ExitMagicTree()
    {
        gameObject.SetActive(false);
    }

    public void EnterMagicInfo(Spells spell, EventHandler OnChangeAttributeSpell)
    {
        // Replaces the previous icon's delegate, so later buy or equip refreshes reach only this
        // icon.
        this.OnChangeAttributeSpell = OnChangeAttributeSpell;
        this.spell = spell;
        imageMagic.sprite = spell.AttributeSpell.Icon;

        InitCanvasMagicInfo(spell);

        canvasMagicInfo.gameObject.SetActive(true);


        foreach (GameObject g in GameObject.FindGameObjectsWithTag("DamagaMagicTag"))
        {
            Destroy(g);
        }
    }

    private void InitCanvasMagicInfo(Spells spell)
    {
        magicDebug.text = string.Empty;
        magicName.text = spell.AttributeSpell.Title;
        magicLevel.text = spell.AttributeSpell.ConditionLevel.ToString();
        magicDescription.text = spell.AttributeSpell.Description;
        magicReqirement.text = spell.AttributeSpell.RequirementMana.ToString();
        magicRollback.text = spell.AttributeSpell.Rollback.ToString();
        magicPrice.text = spell.AttributeSpell.Price.ToString();

        UpdateVisualButtonIsBy(spell.AttributeSpell.IsBy);
        UpdateVisualButtonIsUse(spell.AttributeSpell.IsUse);
    }

    private void UpdateVisualButtonIsBy(bool isBy)
    {
        // Hides and disables the price button once the spell is bought, and the label switches
        // between its two texts.
        buttonPrice.GetComponent<Image>().enabled = !isBy;
        buttonPrice.GetComponent<Button>().enabled = !isBy;

        buttonPrice.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = isBy ? "Куплено" : "Купить";

        // Bought spells redraw the icon right away; after a successful buy, ByMagic then raises
        // the event a second time.
        if (isBy)
        {
            OnChangeAttributeSpell?.Invoke(this, EventArgs.Empty);
        }
    }

    private void UpdateVisualButtonIsUse(bool isUse)
    {
        buttonUse.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = isUse ? "Снять" : "Надеть";
    }

    public void ByMagic()
    {
        (bool canbuy, string message) = playerSpell.SlotBy(spell);

        if (!canbuy)
        {
            // A failed buy shows PlayerSpell's message, and the price button stays visible.
            magicDebug.text = message;
        }
        UpdateVisualButtonIsBy(canbuy);
        OnChangeAttributeSpell?.Invoke(this, EventArgs.Empty);
    }

    public void UseSlotMagic()
    {
        // Unbought spells can't be equipped; in that case only the label is refreshed.
        if (spell.AttributeSpell.IsBy)
        {
            // The text returned by SlotUse is shown as is, replacing any earlier message.
            magicDebug.text = playerSpell.SlotUse(spell);
            OnChangeAttributeSpell?.Invoke(this, EventArgs.Empty);
        }
        UpdateVisualButtonIsUse(spell.AttributeSpell.IsUse);
    }
}
