/*
 * Holds a snapshot of the player's state for a save. The property defaults describe a new save.
 * SaveChanges then copies current values from the static classes PlayerCharacter, PlayerTalants,
 * PlayerSpell, PlayerMagic and PlayerSkills. Position is set separately through
 * InitPositionPlayer, so a caller fills both before serializing.
 */
using System.Collections.Generic;
using static Assets.Characters.Player.PlayerSkills;

namespace Assets.Characters.Player
{
    [System.Serializable]
    public class DataPlayerSerializer
	{
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }

        /// <summary>
        /// These initial values stay in a new save until SaveChanges overwrites them with live
        /// stats.
        /// </summary>
        public float Attack { get; set; } = 3;
        public float Defense { get; set; } = 0.15f;
        public float Health { get; set; } = 30;
        public float HealthMax { get; set; } = 30;
        
        public int Mana { get; set; } = 10;
        public int ManaMax { get; set; } = 30;
        
        public float Speed { get; set; } = 1;
        
        public float Intellect { get; set; } = 5;
        public float Lucky { get; set; } = 15;
        
        public int Level { get; set; } = 99;
        public float Ratio { get; set; }
        public int Exp { get; set; }
        public int ExpAll { get; set; }
        public int Money { get; set; } = 10000;
        
        public int CountTalant { get; set; } = 10000;
        /// <summary>
        /// Each tuple holds three talent levels copied as a whole from PlayerTalants; LvlDefence
        /// and LvlSpeed carry a float as the middle element.
        /// </summary>
        public (int attack, int defense, int health) LvlAttack { get; set; } = (0, 0, 0);
        public (int attack, float defense, int health) LvlDefence { get; set; } = (0, 0, 0);
        public (int attack, float speed, int health) LvlSpeed { get; set; } = (0, 0, 0);
        public (int mana, int intellect, int health) LvlMana { get; set; } = (0, 0, 0);
        public (int mana, int intellect, int health) LvlIntellect { get; set; } = (0, 0, 0);
        public (int mana, int intellect, int health) LvlLucky { get; set; } = (0, 0, 0);

        /// <summary>
        /// Spell slots are kept by the name of the spell's AttributeSpell; through the ?. in
        /// SaveChanges, an empty slot is stored as null.
        /// </summary>
        public string Slot1 { get; set; }
        public string Slot2 { get; set; }
        public string Slot3 { get; set; }
        public Dictionary<PlayerMagic.MagicType, bool> ByMagicType { get; set; } = new Dictionary<PlayerMagic.MagicType, bool>();

        public int SkillsCount { get; set; } = 10000;
        public List<SkillType> List { get; set; } = new List<SkillType>();

        public List<string> EnemyDefeated { get; set; } = new List<string>();

        /// <summary>
        /// Overwrites every field except PositionX, PositionY, PositionZ and ExpAll with the
        /// current static player values; call it right before serializing so the snapshot matches
        /// the game.
        /// </summary>
        public void SaveChanges()
        {
            Attack = PlayerCharacter.Attack;
            Defense = PlayerCharacter.Defense;
            Health = PlayerCharacter.Health;
            HealthMax = PlayerCharacter.HealthMax;
            Mana = PlayerCharacter.Mana;
            ManaMax = PlayerCharacter.ManaMax;
            Speed = PlayerCharacter.Speed;
            Intellect = PlayerCharacter.Intellect;
            Lucky = PlayerCharacter.Lucky;
            Ratio = PlayerCharacter.Ratio;
            Level = PlayerCharacter.Level;
            Exp = PlayerCharacter.Exp;
            Money = PlayerCharacter.Money;

            CountTalant = PlayerTalants.CountTalant;
            LvlAttack = PlayerTalants.LvlAttack;
            LvlDefence = PlayerTalants.LvlDefence;
            LvlSpeed = PlayerTalants.LvlSpeed;
            LvlMana = PlayerTalants.LvlMana;
            LvlIntellect = PlayerTalants.LvlIntellect;
            LvlLucky = PlayerTalants.LvlLucky;

            Slot1 = PlayerSpell.Slot1?.AttributeSpell.name;
            Slot2 = PlayerSpell.Slot2?.AttributeSpell.name;
            Slot3 = PlayerSpell.Slot3?.AttributeSpell.name;
            // Replaces the whole dictionary with the one PlayerMagic returns rather than merging
            // into the existing entries.
            ByMagicType = PlayerMagic.GetByMagicTypeDictionary();

            SkillsCount = PlayerSkills.SkillsCount;
            List = PlayerSkills.GetUnlockedSkillTypeList();

            // Assigns the list reference held by PlayerCharacter, so later changes to that list
            // also show up here until the next save.
            EnemyDefeated = PlayerCharacter.EnemyDefeated;
        }

        /// <summary>
        /// SaveChanges never touches position, so the caller must pass the coordinates here for
        /// them to be saved.
        /// </summary>
        public void InitPositionPlayer(float x, float y, float z)
        {
            PositionX = x;
            PositionY = y;
            PositionZ = z;
        }
    }
}
