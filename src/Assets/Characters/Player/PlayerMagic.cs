using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Characters.Player.Magic;
using UnityEngine;

namespace Assets.Characters.Player
{
    /// <summary>
    /// Magic of the hero: one bought flag per magic type, and the effects a spell gives.
    /// </summary>
    public static class PlayerMagic
    {
        /// <summary>
        /// One value for each spell of the game (the Spells subclasses).
        /// </summary>
        public enum MagicType
        {
            Fireball,
            AbsoluteZero,
            CriticalShot,
            DivineLight,
            FallingMeteor,
            FullRecovery,
            HealthHight,
            HealthLow,
            HealthMinimum,
            IceDeath,
            IceSharpening,
            Lighting,
            SwordAsura,
            ThePoisonedSword,
            UraganIce
        }

        private static readonly Dictionary<MagicType, bool> byMagicType =
            Enum.GetValues(typeof(MagicType)).Cast<MagicType>().ToDictionary(type => type, type => false);

        /// <summary>
        /// A copy, so a save keeps the flags as they were when it was made.
        /// </summary>
        public static Dictionary<MagicType, bool> GetByMagicTypeDictionary()
        {
            return new Dictionary<MagicType, bool>(byMagicType);
        }

        /// <summary>
        /// A type missing from the saved flags counts as not bought.
        /// </summary>
        public static void SetByMagicTypeDictionary(Dictionary<MagicType, bool> flags)
        {
            foreach (MagicType type in byMagicType.Keys.ToList())
            {
                byMagicType[type] = flags.TryGetValue(type, out bool isBy) && isBy;
            }
        }

        /// <summary>
        /// A spell's type is its class name without "Spell": FireballSpell is Fireball.
        /// </summary>
        public static MagicType GetMagicType(Spells spell)
        {
            string name = spell.GetType().Name;
            return (MagicType)Enum.Parse(typeof(MagicType), name.Substring(0, name.Length - "Spell".Length));
        }

        public static void SetByMagicType(Spells spell)
        {
            byMagicType[GetMagicType(spell)] = true;
        }

        public class MagicInfo
        {
            public DamageMagic DamageMagic { get; set; } = new DamageMagic();
        }

        /// <summary>
        /// The effects of a spell, each with its amount, and the hints for their icons.
        /// </summary>
        public class DamageMagic
        {
            public enum MagicInfoType
            {
                None,
                AttackProc,
                Health,
                AttackUpdate,
                Freezing,
                DefenseUpdate
            }

            public Dictionary<MagicInfoType, float> magicInfoTypeAndDamageProc = new Dictionary<MagicInfoType, float>();

            /// <summary>
            /// An effect icon's sprite is named after its type; any other sprite is None.
            /// </summary>
            public static MagicInfoType GetMagicInfoType(Sprite sprite)
            {
                return sprite != null && Enum.TryParse(sprite.name, out MagicInfoType type) ? type : MagicInfoType.None;
            }

            public static string GetDescriptionMagicInfoType(MagicInfoType type)
            {
                switch (type)
                {
                    case MagicInfoType.AttackProc:
                        return "Атака увеличена на процент от её значения.";
                    case MagicInfoType.Health:
                        return "Восстанавливает здоровье, но не выше максимального.";
                    case MagicInfoType.AttackUpdate:
                        return "Атака усилена на несколько ходов.";
                    case MagicInfoType.Freezing:
                        return "Монстр заморожен и пропускает ход.";
                    case MagicInfoType.DefenseUpdate:
                        return "Защита усилена на несколько ходов.";
                    default:
                        return "Неизвестный эффект.";
                }
            }
        }
    }
}
