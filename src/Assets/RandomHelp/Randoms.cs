using System;

namespace Assets.RandomHelp
{
    public static class Randoms
    {
        // One generator for every roll, so rolls in the same frame don't share a clock seed.
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// chance is a percentage. 25 succeeds about one roll in four, and 100 always succeeds.
        /// </summary>
        public static bool Probability(float chance)
        {
            return random.NextDouble() * 100.0 <= chance;
        }
    }
}
