/*
 * A contract with three members built on PlayerMagic types: activating a spell bonus for a slot,
 * updating damage status by step and key, and updating magic gain on timeout.
 */
using static Assets.Characters.Player.PlayerMagic;
using static Assets.Characters.Player.PlayerMagic.DamageMagic;
namespace Assets
{
    public interface IMagicSpell
    {
        public bool SpellActivateBonus(MagicInfo magicInfo, bool isActivate, int useSlot);
        public void UpdateStatusDamageMagic(int step, MagicInfoType key);
        public void MagicGainUpdate(bool isTimeOut);
    }
}
