/*
 * Holds static upgrade levels for six stats plus a talent balance. Each stat setter stores only
 * the lvlBuff part of the tuple it is given. Each getter returns the current level together with
 * the next upgrade's gain and talent cost, or -1 for both once the stat is capped. IsLevelUpgrade
 * reads those getters, and nothing here changes CountTalant.
 */
namespace Assets.Characters.Player
{
    static public class PlayerTalants
    {
        static int talant = 0;
        static public int CountTalant { set { talant = value; } get { return talant; } }

        static int lvlAttack = 0;
        static int lvlDefence = 0;
        static int lvlMana = 0;
        static int lvlSpeed = 0;
        static int lvlIntellect = 0;
        static int lvlLucky = 0;

        /// <summary>
        /// The cost is (level / 3) + 1. The gain comes from level bands: up to level 5 gives 1, up
        /// to 8 gives 2, up to 29 gives 3, and higher levels give 5. For example, level 7 gives a
        /// gain of 2 at a cost of 3. The cap applies from level 39, where level + 1 reaches 40.
        /// </summary>
        static public (int lvlBuff, int num, int talant) LvlAttack 
        {
            set { lvlAttack = value.lvlBuff; }
            get 
            {
                int num = 0;
                int talant = (lvlAttack / 3) + 1;


                switch (lvlAttack)
                {
                    case < 0: break;
                    case <= 5: num = 1; break;
                    case <= 8: num = 2; break;
                    case <= 29: num = 3; break;
                    default: num = 5; break;
                }

                if (((lvlAttack + 1) >= 40))
                    return (lvlAttack, -1, -1);

                return (lvlAttack, num, talant); 
            } 
        }

        /// <summary>
        /// Uses the same cost rule as attack, with gains of 0.01, 0.02, 0.03 or 0.04 across bands
        /// ending at levels 5, 8 and 15. For example, level 12 gives 0.03 at a cost of 5. The cap
        /// applies from level 24.
        /// </summary>
        static public (int lvlBuff, float num, int talant) LvlDefence
        {
            set { lvlDefence = value.lvlBuff; }
            get
            {
                float num = 0;
                int talant = (lvlDefence / 3) + 1;


                switch (lvlDefence)
                {
                    case < 0: break;
                    case <= 5: num = 0.01f; break;
                    case <= 8: num = 0.02f; break;
                    case <= 15: num = 0.03f; break;
                    default: num = 0.04f; break;
                }

                if (((lvlDefence + 1) >= 25))
                    return (lvlDefence, -1, -1);

                return (lvlDefence, num, talant);
            }


        }

        /// <summary>
        /// The result does not depend on the level and there is no cap: every level reports a gain
        /// of 5 at a cost of 3.
        /// </summary>
        static public (int lvlBuff, int num, int talant) LvlMana
        {
            set { lvlMana = value.lvlBuff; }
            get
            {
                int num = 5;
                int talant = 3;


                return (lvlMana, num, talant);
            }
        }

        /// <summary>
        /// Gives a flat 0.1 at a cost of 4, capped from level 10. The check compares the level
        /// itself, not level + 1.
        /// </summary>
        static public (int lvlBuff, float num, int talant) LvlSpeed
        {
            set { lvlSpeed = value.lvlBuff; }
            get
            {
                if (lvlSpeed >= 10)
                    return (lvlSpeed, -1, -1);

                return (lvlSpeed, 0.1f, 4);
            }
        }

        /// <summary>
        /// Gives a flat 1 at a cost of 4, capped from level 5.
        /// </summary>
        static public (int lvlBuff, int num, int talant) LvlIntellect
        {
            set { lvlIntellect = value.lvlBuff; }
            get
            {
                if (lvlIntellect >= 5)
                    return (lvlIntellect, -1, -1);

                return (lvlIntellect, 1, 4);
            }
        }

        /// <summary>
        /// The cost equals the next level number while the gain stays 5: level 0 costs 1 and level
        /// 13 costs 14. From level 14 the stat reports the cap.
        /// </summary>
        static public (int lvlBuff, int num, int talant) LvlLucky
        {
            set { lvlLucky = value.lvlBuff; }
            get
            {
                int nextLevel = lvlLucky + 1;

                if (nextLevel >= 15)
                    return (lvlLucky, -1, -1);

                return (lvlLucky, 5, nextLevel);
            }
        }

        /// <summary>
        /// n picks the stat, from 1 (attack) to 6 (lucky) in field order. True when countTalant
        /// covers the talent cost of its next level. Any other n returns false.
        /// </summary>
        static public bool IsLevelUpgrade(int n, int countTalant)
        {
            // Each case reads the property getter, so the cost reflects the level stored at call
            // time, and a capped stat reports a cost of -1 here.
            switch (n)
            {
                case 1:
                    if (LvlAttack.talant <= countTalant) { return true; } break;
                case 2:
                    if (LvlDefence.talant <= countTalant) { return true; } break;
                case 3:
                    if (LvlMana.talant <= countTalant) { return true; } break;
                case 4:
                    if (LvlSpeed.talant <= countTalant) { return true; } break;
                case 5:
                    if (LvlIntellect.talant <= countTalant) { return true; } break;
                case 6:
                    if (LvlLucky.talant <= countTalant) { return true; } break;
            }

            return false;
        }
    }
}
