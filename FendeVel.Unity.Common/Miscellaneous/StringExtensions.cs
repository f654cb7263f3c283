/*
 * Wraps text for display: each existing line is broken at its last space within reach, or hard at
 * the width when it has none.
 */
using System.Text;

namespace FendeVel.Unity.Common.Miscellaneous
{
    /// <summary>Text helpers for message boxes.</summary>
    public static class StringExtensions
    {
        /// <summary>Breaks text into lines of at most <paramref name="width"/> characters, at spaces where it can.</summary>
        public static string WrapString(this string text, int width)
        {
            if (string.IsNullOrEmpty(text) || width <= 0)
                return text;
            var result = new StringBuilder();
            foreach (string line in text.Replace("\r\n", "\n").Split('\n'))
            {
                string rest = line;
                while (rest.Length > width)
                {
                    // The search runs back from index width; for "hello world" at width 7 it cuts
                    // at 5, giving "hello" then "world".
                    int cut = rest.LastIndexOf(' ', width);
                    // No space, or only a leading one, forces a hard cut at width.
                    if (cut <= 0)
                        cut = width;
                    result.Append(rest.Substring(0, cut).TrimEnd()).Append('\n');
                    rest = rest.Substring(cut).TrimStart();
                }
                result.Append(rest).Append('\n');
            }
            return result.ToString().TrimEnd('\n');
        }
    }
}
