/*
 * Turns a compact type name into spaced words for display.
 */
using System.Text;

namespace FendeVel.Unity.Common.Objects
{
    /// <summary>The text shown for an entity type: its name in words ("ArchitectJob" is "Architect Job").</summary>
    public static class ObjectTypes
    {
        public static string ConvertToVisualType(string type)
        {
            // Null or empty input gives an empty string.
            if (string.IsNullOrEmpty(type))
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < type.Length; i++)
            {
                char c = type[i];
                // A space goes before an uppercase letter that follows a lowercase one, or that
                // begins a word after an acronym: in "XMLFile", F has uppercase L before and
                // lowercase i after, giving "XML File".
                bool wordStart = i > 0 && char.IsUpper(c) && (char.IsLower(type[i - 1]) || (i + 1 < type.Length && char.IsLower(type[i + 1]) && char.IsUpper(type[i - 1])));
                if (wordStart)
                    sb.Append(' ');
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
