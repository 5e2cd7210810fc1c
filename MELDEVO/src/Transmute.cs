using System;
using System.Globalization;

namespace MELDEVO
{
    /// <summary>
    /// Conversions between numbers and their text, either in the user's culture (local) or in the
    /// device's invariant format ('.' as decimal separator, exponent allowed).
    /// </summary>
    public static class Transmute
    {
        private static CultureInfo Culture(bool local)
        {
            return local ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
        }

        public static bool StringToFloat(string text, out float value, bool local)
        {
            return float.TryParse(text, NumberStyles.Float, Culture(local), out value);
        }

        public static bool StringToFloat(string text, out float value, ConversionHint hint)
        {
            return StringToFloat(text, out value, hint == ConversionHint.StringIsLocal);
        }

        public static string FloatToString(float value, bool local)
        {
            return value.ToString("G7", Culture(local));
        }

        public static string FloatToString(float value, ConversionHint hint)
        {
            return FloatToString(value, hint == ConversionHint.StringIsLocal);
        }

        public static bool ToInt(string text, out int value)
        {
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// True when value lies within reference +/- tolerance.
        /// </summary>
        public static bool IsInRange(float value, float reference, float tolerance)
        {
            return Math.Abs(value - reference) <= tolerance;
        }

        /// <summary>
        /// Cuts a unit that the device appends to a float ("4.5pC", "100 %") and keeps the longest
        /// leading part that reads as a device float; false if no leading part is a number.
        /// </summary>
        public static bool StripUnitOfFloat(ref string text)
        {
            float dontCare;
            for (int length = text.Length; length > 0; length--)
            {
                string number = text.Substring(0, length).Trim();
                if (StringToFloat(number, out dontCare, false))
                {
                    text = number;
                    return true;
                }
            }
            return false;
        }
    }
}
