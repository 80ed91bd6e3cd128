using System;
using System.Globalization;

namespace Talvevex.Communication
{
    /// <summary>
    /// Utility functions for dealing with strings.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// Holds the invariant culture info (useful for formatting data).
        /// </summary>
        public static readonly CultureInfo InvariantCulture = CultureInfo.InvariantCulture;

        /// <summary>
        /// Formats the string and arguments using the invariant culture (important when generating XML / Config files).
        /// </summary>
        /// <param name="text">Text to format.</param>
        /// <param name="args">Arguments to format.</param>
        /// <returns>Formatted string using the invariant culture.</returns>
        public static string Format(this string text, params Object[] args)
        {
            // The format string is parsed with the invariant culture, so numbers and dates come
            // out the same on every machine. A null text throws ArgumentNullException; a
            // placeholder with no matching argument throws FormatException.
            return String.Format(InvariantCulture, text, args);
        }

        /// <summary>
        /// Converts the revision value to a string that can be displayed in the UI.
        /// </summary>
        /// <param name="revision">Revision value</param>
        /// <returns>String that can be displayed in the UI</returns>
        public static string RevisionToString(short revision)
        {
            // The revision is stored as tenths: 23 gives "2.3" and 105 gives "10.5". Integer
            // division truncates toward zero, so a negative value such as -23 gives "-2.-3".
            var result = Convert.ToString(revision / 10, InvariantCulture) + "." + Convert.ToString(revision % 10, InvariantCulture);
            return result;
        }

        /// <summary>
        /// Converts the switch ID to a string that can be displayed in the UI.
        /// </summary>
        /// <param name="id">Switch ID</param>
        /// <returns>String that can be displayed in the UI</returns>
        public static string SwitchIdToString(this byte id)
        {
            // BitConverter writes the byte as two hex digits, so 0x0A becomes "0A" and then "0Ah".
            // The ToUpper call keeps the result in capitals whatever BitConverter returns.
            var result = BitConverter.ToString(new[] { id });
            return result.ToUpper(InvariantCulture) + "h";
        }

        /// <summary>
        /// Check's if the text contains the value ignoring the case.
        /// </summary>
        /// <param name="text">Text to search within.</param>
        /// <param name="value">The value to search for</param>
        /// <returns>True if the text contains the value.</returns>
        public static bool ContainsNoCase(this string text, string value)
        {
            // When either string is null or empty the result is false, so an empty value never
            // counts as contained. Both sides are upper-cased with the invariant culture so the
            // result does not depend on the user's locale.
            var result = !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(value) && text.ToUpperInvariant().Contains(value.ToUpperInvariant());
            return result;
        }

        /// <summary>
        /// Check's if two strings are the same ignoring casing.
        /// </summary>
        /// <param name="text1">The first string to check.</param>
        /// <param name="text2">The second string to check.</param>
        /// <returns>True if the strings are the same.</returns>
        public static bool AreEqualNoCase(string text1, string text2)
        {
            // This comparison uses the current culture, unlike the invariant helpers above. Two
            // nulls compare equal, and a null against any non-null string does not.
            var result = string.Compare(text1, text2, true) == 0;
            return result;
        }

        /// <summary>
        /// Appends the specified number of new lines to the specified text.
        /// </summary>
        /// <param name="text">Text that we want to add new lines.</param>
        /// <param name="newLines">The number of new lines to add to the specified text.</param>
        /// <returns>The original text with the specified number of new-lines appended to it.</returns>
        public static string AppendNewLines(this string text, int newLines = 2)
        {
            // A null or empty text gives an empty string with no new lines, so callers never get
            // output made only of line breaks.
            string result = "";
            if (!string.IsNullOrEmpty(text))
            {
                result = text;
                // A zero or negative count adds nothing and returns the text unchanged.
                for (int i = 0; i < newLines; i++)
                    result += Environment.NewLine;
            }
            return result;
        }

        /// <summary>
        /// Determines if the string is neither null, empty nor only white space.
        /// </summary>
        /// <param name="text">The string that we want to check.</param>
        /// <returns>True if the text contains something other than white spaces.</returns>
        public static bool IsStringValid(string text)
        {
            // IsNullOrWhiteSpace already returns true for null and empty strings, so the first
            // check never changes the result.
            var result = !string.IsNullOrEmpty(text) && !string.IsNullOrWhiteSpace(text);
            return result;
        }
    }
}
