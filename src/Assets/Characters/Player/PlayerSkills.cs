/*
 * Tracks which skills the player has unlocked and gates new unlocks on a prerequisite tree and a
 * point balance. The unlocked list and the point count are static, so every PlayerSkills instance
 * reads and writes the same state. The list field starts null, so SetUnlockedPlayer must supply a
 * list before any lookup, unlock or clear. TryUnlockSkill checks prerequisites through CanUnlock
 * and GetSkillRequirement, then deducts points and calls UnlockSkill, which appends the skill and
 * raises OnSkillUnlocked. GetColorSkills uses the same checks to map a group of skills to one of
 * three UI colours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace Assets.Characters.Player
{
    public class PlayerSkills
    {
        /// <summary>
        /// Members take consecutive integer values in declaration order, so None is the enum's
        /// default value and inserting a member shifts every later value. Three groups of five
        /// player skills lead into a final group of four.
        /// </summary>
        public enum SkillType
        {
            None,

            MaxHP_1,
            MaxHPAttack_1,
            MaxHP_2,
            MaxHPAttack_2,
            SelfHealing,

            Time_1,
            Koef_1,
            Time_2,
            Koef_2,
            DoubleAttack,

            Speed_1,
            Intellect_1,
            Speed_2,
            Intellect_2,
            Defense,

            SelfHealingMax,
            TripleAttack,
            DefenseMax,
            UltiMaximum,

            // Monster
            MonsterBoost,
            /// <summary>
            /// Each of the eight weakening skills needs only MonsterBoost. MonsterWeakeningHPMax
            /// alone leads on to the slime, trap and MonsterAutoBoy chain.
            /// </summary>
            MonsterWeakeningAttack,
            MonsterWeakeningDefense,
            MonsterWeakeningHP,
            MonsterWeakeningLucky,
            MonsterWeakeningHPAttack,
            MonsterWeakeningHPDefense,
            MonsterWeakeningHPMax,
            MonsterWeakeningHPLucky,

            MonsterSlimeAttack,
            MonsterSlimeDefense,
            MonsterSlimeLucky,

            MonsterTrapAttack,
            MonsterTrapDefense,
            MonsterTrapLucky,

            MonsterAutoBoy,

            /// <summary>
            /// MonsterEnemy1 to MonsterEnemy9 have no case in GetSkillRequirement, so CanUnlock
            /// treats them as having no prerequisites.
            /// </summary>
            MonsterEnemy1,
            MonsterEnemy2,
            MonsterEnemy3,
            MonsterEnemy4,
            MonsterEnemy5,
            MonsterEnemy6,
            MonsterEnemy7,
            MonsterEnemy8,
            MonsterEnemy9
        }

        /// <summary>
        /// Raised only by UnlockSkill, after a new skill is added. The event belongs to each
        /// instance while the list is shared, so subscribers on one instance do not hear unlocks
        /// made through another.
        /// </summary>
        public event EventHandler<OnSkillUnlockedEventArgs> OnSkillUnlocked;

        public class OnSkillUnlockedEventArgs : EventArgs
        {
            public SkillType skillType;
        }
        // Временное хранение доступных скилов игрока
        static private int skillsCount = 0;
        /// <summary>
        /// A plain wrapper with no range check. TryUnlockSkill never lowers the count below zero,
        /// but the setter accepts any value, including negatives.
        /// </summary>
        static public int SkillsCount
        {
            set
            {
                skillsCount = value;
            }
            get
            {
                return skillsCount;
            }
        }

        /// <summary>
        /// Shared by every instance and null until SetUnlockedPlayer runs. Every lookup, unlock and
        /// clear dereferences it.
        /// </summary>
        static private List<SkillType> unlockedSkillTypeList;

        /// <summary>
        /// Returns the live list rather than a copy, so a caller that edits it changes the unlocked
        /// state directly and bypasses OnSkillUnlocked.
        /// </summary>
        static public List<SkillType> GetUnlockedSkillTypeList () => unlockedSkillTypeList;

        /// <summary>
        /// Empties the list in place, so any holder of the same reference (from
        /// GetUnlockedSkillTypeList or the list passed to SetUnlockedPlayer) sees it empty as well.
        /// </summary>
        static public void SetUnlockedClear()
        {
            unlockedSkillTypeList.Clear();
        }

        /// <summary>
        /// Stores the caller's reference without copying it, so later changes on either side are
        /// shared. Passing null makes every later check throw.
        /// </summary>
        static public void SetUnlockedPlayer(List<SkillType> list)
        {
            unlockedSkillTypeList = list;
        }


        /// <summary>
        /// The guard makes repeat calls harmless: a skill already in the list is neither added
        /// twice nor announced again.
        /// </summary>
        private void UnlockSkill(SkillType skillType)
        {
            if (!IsSkillUnlocked(skillType))
            {
                unlockedSkillTypeList.Add(skillType);

                OnSkillUnlocked?.Invoke(this, new OnSkillUnlockedEventArgs { skillType = skillType });
            }
        }

        public bool IsSkillUnlocked(SkillType skillType)
        {
            return unlockedSkillTypeList.Contains(skillType);
        }

        /// <summary>
        /// Returns true when every direct prerequisite is in the unlocked list, or when
        /// GetSkillRequirement returns null because the skill has none. It does not check whether
        /// the skill itself is already unlocked. For example, DoubleAttack needs Time_2 and Koef_2;
        /// with only Time_2 unlocked, the loop returns false at Koef_2.
        /// </summary>
        public bool CanUnlock(SkillType skillType)
        {
            var skillRequirement = GetSkillRequirement(skillType);

            if (skillRequirement != null)
            {
                if (skillRequirement.Count == 1)
                {
                    if (IsSkillUnlocked(skillRequirement.First()))
                        return true;
                    else
                        return false;
                }
                else
                {
                    for (int i = 0; i < skillRequirement.Count; i++)
                    {
                        if (!IsSkillUnlocked(skillRequirement[i]))
                            return false;
                    }

                    return true;
                }                
            }

            return true;
        }

        /// <summary>
        /// Builds a fresh list of direct prerequisites only, not transitive ones. It returns null
        /// for skills without a case: None, every _1 skill, MonsterBoost and MonsterEnemy1 to
        /// MonsterEnemy9. Deeper requirements are enforced link by link; for example, UltiMaximum
        /// needs the three tier-four skills, and each of those needs SelfHealing, DoubleAttack and
        /// Defense.
        /// </summary>
        public List<SkillType> GetSkillRequirement(SkillType skillType)
        {
            var skillRequirement = new List<SkillType>();

            switch (skillType)
            {
                case SkillType.MaxHP_2:
                    skillRequirement.Add(SkillType.MaxHP_1);
                    return skillRequirement;
                case SkillType.MaxHPAttack_2:
                    skillRequirement.Add(SkillType.MaxHPAttack_1);
                    return skillRequirement;
                case SkillType.SelfHealing:
                    skillRequirement.Add(SkillType.MaxHP_2);
                    skillRequirement.Add(SkillType.MaxHPAttack_2);
                    return skillRequirement;

                case SkillType.Time_2:
                    skillRequirement.Add(SkillType.Time_1);
                    return skillRequirement;
                case SkillType.Koef_2:
                    skillRequirement.Add(SkillType.Koef_1);
                    return skillRequirement;
                case SkillType.DoubleAttack:
                    skillRequirement.Add(SkillType.Time_2);
                    skillRequirement.Add(SkillType.Koef_2);
                    return skillRequirement;

                case SkillType.Speed_2:
                    skillRequirement.Add(SkillType.Speed_1);
                    return skillRequirement;
                case SkillType.Intellect_2:
                    skillRequirement.Add(SkillType.Intellect_1);
                    return skillRequirement;
                case SkillType.Defense:
                    skillRequirement.Add(SkillType.Speed_2);
                    skillRequirement.Add(SkillType.Intellect_2);
                    return skillRequirement;

                // These three skills share one requirement set, so all three become available
                // together once SelfHealing, DoubleAttack and Defense are unlocked.
                case SkillType.SelfHealingMax:
                case SkillType.TripleAttack:
                case SkillType.DefenseMax:
                    skillRequirement.Add(SkillType.SelfHealing);
                    skillRequirement.Add(SkillType.DoubleAttack);
                    skillRequirement.Add(SkillType.Defense);
                    return skillRequirement;

                case SkillType.UltiMaximum:
                    skillRequirement.Add(SkillType.SelfHealingMax);
                    skillRequirement.Add(SkillType.TripleAttack);
                    skillRequirement.Add(SkillType.DefenseMax);
                    return skillRequirement;

                // Monster
                case SkillType.MonsterWeakeningAttack:
                case SkillType.MonsterWeakeningDefense:
                case SkillType.MonsterWeakeningHP:
                case SkillType.MonsterWeakeningLucky:
                case SkillType.MonsterWeakeningHPAttack:
                case SkillType.MonsterWeakeningHPDefense:
                case SkillType.MonsterWeakeningHPMax:
                case SkillType.MonsterWeakeningHPLucky:
                    skillRequirement.Add(SkillType.MonsterBoost);
                    return skillRequirement;

                // Slime, trap and AutoBoy form one linear chain in which each skill needs the
                // previous one, starting from MonsterWeakeningHPMax.
                case SkillType.MonsterSlimeAttack:
                    skillRequirement.Add(SkillType.MonsterWeakeningHPMax);
                    return skillRequirement;
                case SkillType.MonsterSlimeDefense:
                    skillRequirement.Add(SkillType.MonsterSlimeAttack);
                    return skillRequirement;
                case SkillType.MonsterSlimeLucky:
                    skillRequirement.Add(SkillType.MonsterSlimeDefense);
                    return skillRequirement;

                case SkillType.MonsterTrapAttack:
                    skillRequirement.Add(SkillType.MonsterSlimeLucky);
                    return skillRequirement;
                case SkillType.MonsterTrapDefense:
                    skillRequirement.Add(SkillType.MonsterTrapAttack);
                    return skillRequirement;
                case SkillType.MonsterTrapLucky:
                    skillRequirement.Add(SkillType.MonsterTrapDefense);
                    return skillRequirement;

                case SkillType.MonsterAutoBoy:
                    skillRequirement.Add(SkillType.MonsterTrapLucky);
                    return skillRequirement;

                // Null, not an empty list, signals no prerequisites, and CanUnlock relies on that
                // to return true.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Checks run in priority order over the group. Any unmet prerequisite gives the locked
        /// colour. Otherwise, any skill not yet unlocked gives the can-unlock colour. Only a fully
        /// unlocked group, or an empty list, reaches ColorSkillsUnlocked. For example, with Time_1
        /// and Koef_1 unlocked, [Time_2, Koef_2] gives ColorSkillsCanUnlocked.
        /// </summary>
        public Color GetColorSkills(List<SkillType> skillTypes)
        {
            foreach (var item in skillTypes)
            {
                if (!CanUnlock(item))
                    return Color_UI.ColorSkillsCanLocked;
            }

            foreach (var item in skillTypes)
            {
                if (!IsSkillUnlocked(item))
                    return Color_UI.ColorSkillsCanUnlocked;
            }

            return Color_UI.ColorSkillsUnlocked;
        }

        /// <summary>
        /// Points are only deducted once prerequisites pass and the balance covers the price.
        /// An already unlocked skill is refused and keeps the points.
        /// </summary>
        public bool TryUnlockSkill(SkillType skillType, int priceSkills)
        {
            if (CanUnlock(skillType) && !IsSkillUnlocked(skillType))
            {
                // Example: with 3 points and a price of 5, this returns false and the balance
                // stays at 3. With 5 points, the balance drops to 0 and the skill unlocks.
                if (SkillsCount < priceSkills)
                    return false;

                // The deduction happens before UnlockSkill, so OnSkillUnlocked handlers already
                // see the reduced balance.
                SkillsCount -= priceSkills;
                UnlockSkill(skillType);
                return true;
            }

            return false;
        }
    }
}
