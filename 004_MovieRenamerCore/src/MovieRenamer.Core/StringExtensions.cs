using System.Text.RegularExpressions;

namespace MovieRenamer.Core
{
    // string.Replace(string, string, StringComparison), which net48 lacks.
    internal static class StringExtensions
    {
        public static string Replace(this string text, string oldValue, string newValue, StringComparison comparison)
        {
            var options = comparison is StringComparison.OrdinalIgnoreCase or StringComparison.CurrentCultureIgnoreCase or StringComparison.InvariantCultureIgnoreCase
                ? RegexOptions.IgnoreCase : RegexOptions.None;
            return Regex.Replace(text, Regex.Escape(oldValue), newValue.Replace("$", "$$"), options);
        }
    }
}
