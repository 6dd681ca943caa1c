/*
 * Upper-cases only the first character and keeps the rest; null gives an empty string, and a
 * one-character or empty string is upper-cased whole.
 */
using System;

namespace AnimalsOfCostaRica.Core
{
    public static class StringExtensions
    {
        public static string ToCapitalCase(this string text)
        {
            if (text == null)
            {
                return string.Empty;
            }
            if (text.Length > 1)
            {
                return string.Format("{0}{1}", char.ToUpper(text[0]), text.Substring(1));
            }
            return text.ToUpper();
        }
    }
}
