/*
 * Formats integers for display, either with spaces between groups of three digits or through a
 * format string.
 */
using UnityEngine;

namespace Assets.Sources.Scripts
{
    public static class StringFormating
    {
        /// <summary>
        /// For example, 1234567 becomes "1 234 567": a space goes before the last three digits,
        /// then before the next three. Negatives and values of one billion and up come back without
        /// spaces.
        /// </summary>
        public static string FormatingValueSpace(int value)
        {
            if (value < 1000)
                return value.ToString();

            if (value < 1000000)
            {
                var result = value.ToString();
                result = result.Insert(result.Length - 3, " ");
                return result;
            }

            if (value < 1000000000)
            {
                var result = value.ToString();
                result = result.Insert(result.Length - 3, " ");
                result = result.Insert(result.Length - 7, " ");
                return result;
            }

            return value.ToString();
        }

        /// <summary>
        /// The default pads to three digits, so 7 gives "007" while 1234 stays "1234".
        /// </summary>
        public static string FormatingInt(int value, string format = "{0:000}")
        {
            return string.Format(format, value);
        }
    }
}
