/*
 * Implements the magic spell interface, and only SpellActivateBonus does any work; the other two
 * members are empty. SpellActivateBonus walks the effect types in the spell's
 * magicInfoTypeAndDamageProc dictionary. It returns true only when every key is handled and the
 * dictionary is not empty.
 */
using static Assets.Characters.Player.PlayerMagic;
using static Assets.Characters.Player.PlayerMagic.DamageMagic;
using UnityEngine;

public class MagicUse : MonoBehaviour, Assets.IMagicSpell
{
    public void MagicGainUpdate(bool isTimeOut)
    {

    }

    public bool SpellActivateBonus(MagicInfo magicInfo, bool isActivate, int useSlot)
    {
        var keys = magicInfo.DamageMagic.magicInfoTypeAndDamageProc.Keys;
        foreach (var key in keys)
        {
            Debug.Log($"{key}  {keys.Count}: {magicInfo.DamageMagic.magicInfoTypeAndDamageProc[key]}");

            // continue moves to the next key; break falls through to return false, so an unlisted
            // type, or AttackProc or Health when not activating, ends the check with false.
            switch (key)
            {
                case MagicInfoType.AttackProc:

                    if (isActivate)
                    {

                        continue;
                    }
                    break;
                case MagicInfoType.Health:

                    if (isActivate)
                    {
                        // Adds the stored value and clamps to HealthMax, e.g. 90 + 25 with a max
                        // of 100 gives 100.
                        PlayerCharacter.Health += magicInfo.DamageMagic.magicInfoTypeAndDamageProc[key];
                        if (PlayerCharacter.Health >= PlayerCharacter.HealthMax)
                        {
                            PlayerCharacter.Health = PlayerCharacter.HealthMax;
                        }
                        continue;
                    }
                    break;
                case MagicInfoType.AttackUpdate:
                    continue;
                case MagicInfoType.Freezing:
                    continue;
                case MagicInfoType.DefenseUpdate:
                    continue;
                default:
                    break;
            }
            return false;
        }

        // An empty dictionary never enters the loop, so it is rejected here.
        if (keys.Count == 0)
        {
            return false;
        }

        return true;
    }

    public void UpdateStatusDamageMagic(int step, MagicInfoType key)
    {

    }
}
