// Replacement written for this project: the framework's random numbers, which are not to be had.
using System;

namespace RENNONEX.Core.RNG
{
    public static class CasinoRNG
    {
        /// <summary>
        /// A number n with min &lt;= n &lt; max.
        /// </summary>
        public static int GetNumber(int min, int max)
        {
            return Random.Shared.Next(min, max);
        }

        /// <summary>
        /// A number n with min &lt;= n &lt; max.
        /// </summary>
        public static int GetNumberRange(int min, int max)
        {
            return Random.Shared.Next(min, max);
        }
    }
}
