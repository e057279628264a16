using System;

namespace Assets.RandomHelp
{
    public static class Randoms
    {
        /// <summary>
        /// chance is a percentage. 25 succeeds about one roll in four, and 100 always succeeds.
        /// </summary>
        public static bool Probability(float chance)
        {
            return new System.Random().NextDouble() * 100.0 <= chance;
        }
    }
}
