/*
 * Text helpers that work character by character. FormatString rewrites a string under TextFormat
 * flags (whitespace and underscore removal, upper, lower or proper case, word breaks at capitals),
 * and RemoveWhiteSpace is its whitespace-stripping shortcut. ProperCase capitalises words,
 * including after Mac and Mc prefixes. The rest count characters, parse enum names
 * case-insensitively, join lists with a delimiter, and mask the value that follows a keyword.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace FendeVel.Platform.General
{
    /// <summary>Simple string small utility methods</summary>
    public static class StringUtil
    {
        #region Public operations

        /// <summary>
        /// Remove white space from the string
        /// </summary>
        public static String RemoveWhiteSpace(String source)
        {
            return FormatString(source, TextFormat.RemoveWhiteSpace);
        }

        /// <summary>
        /// Format a string
        /// </summary>
        public static String FormatString(String target, TextFormat flags)
        {
            StringBuilder result = new StringBuilder();
            // With AddWhiteSpace, a space goes before every uppercase input character except the
            // first: "FirstName" becomes "First Name".
            bool addWhiteSpace = (flags & TextFormat.AddWhiteSpace) == TextFormat.AddWhiteSpace;

            // Define punctuation
            String punct = @".;_,!?";

            // filtered counts characters since the last whitespace or punctuation. A value of 1
            // marks a word's first character for ProperCase. Under ProperCase, "hello_world"
            // becomes "Hello_World", or "HelloWorld" with RemoveUnderScore.
            int filtered = 0;
            char ch;
            int count = 0;
            foreach (char c in target)
            {
                filtered++;
                if (Char.IsWhiteSpace(c))
                {
                    // Track white space
                    filtered = 0;
                    // filtered is reset before the skip, so the character after removed whitespace
                    // still starts a word.
                    if ((flags & TextFormat.RemoveWhiteSpace) == TextFormat.RemoveWhiteSpace)
                    {
                        continue;
                    }
                }
                if (punct.IndexOf(c) >= 0)
                {
                    filtered = 0;
                }
                // The underscore is dropped only after it has reset filtered, so the next letter
                // still counts as a word start.
                if (c == '_' && (flags & TextFormat.RemoveUnderScore) == TextFormat.RemoveUnderScore)
                {
                    continue;
                }

                // Case flags are tested in the order UpperCase, LowerCase, ProperCase, and only
                // the first one set applies.
                ch = c;
                // Case checks
                if ((flags & TextFormat.UpperCase) == TextFormat.UpperCase)
                {
                    ch = Char.ToUpper(c);
                }
                else if ((flags & TextFormat.LowerCase) == TextFormat.LowerCase)
                {
                    ch = Char.ToLower(c);
                }
                else if ((flags & TextFormat.ProperCase) == TextFormat.ProperCase)
                {
                    if (filtered == 1)
                    {
                        ch = Char.ToUpper(c);
                    }
                    else
                    {
                        // Under AddWhiteSpace, the rest of a word keeps its case, so inner
                        // capitals survive: "firstName" becomes "First Name".
                        if (!addWhiteSpace)
                        {
                            ch = Char.ToLower(c);
                        }
                    }
                }

                // Test for breaks
                if (count > 0 && Char.IsUpper(c) && addWhiteSpace)
                {
                    // The break test looks at the original c, not ch, so breaks follow the input's
                    // capitals and ignore case changes made above.
                    result.Append(' ');
                }

                // Append the character
                result.Append(ch);
                count++;
            }
            return result.ToString();
        }

        /// <summary>
        /// Proper case
        /// </summary>
        public static String ProperCase(String str)
        {
            // upperCase starts true so the first character is capitalised. text holds the current
            // word since the last break, and the prefix checks compare against it.
            bool upperCase = true;
            StringBuilder text = new StringBuilder();
            String prefix = String.Empty;
            // Create a mutable character string
            StringBuilder s = new StringBuilder(str);
            for (int x = 0; x < s.Length; x++)
            {
                Char c = s[x];
                c = upperCase ? Char.ToUpper(c) : Char.ToLower(c);
                s[x] = c;
                text.Append(c);
                // Track prefix
                prefix = text.ToString();
                // Check for break
                upperCase = Char.IsWhiteSpace(c) || prefix.CompareTo("Mac") == 0 || prefix.CompareTo("Mc") == 0;
                // upperCase is set after whitespace, or when the word so far is exactly "Mac" or
                // "Mc". So "mcdonald smith" becomes "McDonald Smith": after "Mc" the buffer clears
                // and 'd' is capitalised.
                if (upperCase)
                {
                    // Clearing text starts prefix tracking again, so "Mc" is recognised only at
                    // the start of a word.
                    text.Remove(0, text.Length);
                }
            }
            return s.ToString();
        }

        /// <summary>Count instances of a character in a string</summary>
        public static int CountOf(String input, Char ch)
        {
            int cnt = 0;
            // Each hit restarts the search one position past it. Counting 'a' in "banana" gives 3,
            // and no match gives 0.
            int pos = input.IndexOf(ch, 0);
            while (pos >= 0)
            {
                cnt++;
                pos = input.IndexOf(ch, pos = pos + 1);
            }
            return cnt;
        }
        /// <summary>Convert a string to an enumeration</summary>
        public static TEnumType FromString<TEnumType>(String value, TEnumType defaultValue)
        {
            // TryParse leaves ret unchanged on failure, so defaultValue is returned then.
            TEnumType ret = defaultValue;
            StringUtil.TryParse<TEnumType>(value, ref ret);
            return ret;
        }
        /// <summary>Convert a string to an enumeration</summary>
        public static bool TryParse<TEnumType>(String value, ref TEnumType target)
        {
            try
            {
                // Parsing ignores case. A null value, an unknown name or a non-enum TEnumType
                // throws, and that is traced and reported as false.
                target = (TEnumType)Enum.Parse(typeof(TEnumType), value, true);
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Convert a string list to a comma delimited list
        /// </summary>
        public static String ListToDelimited(List<String> list)
        {
            return ListToDelimited(list, ',');
        }

        /// <summary>
        /// Convert a string list to a character delimited list
        /// </summary>
        public static String ListToDelimited(List<String> list, Char delimiter)
        {
            // Each item is followed by the delimiter and the last delimiter is trimmed, so
            // ["a","b"] gives "a,b" and an empty list gives "".
            StringBuilder imported = new StringBuilder();
            foreach (String s in list)
            {
                imported.Append(s);
                imported.Append(delimiter);
            }
            if (imported.Length > 0)
            {
                imported.Length -= 1;
            }
            return imported.ToString();
        }
        #endregion

        #region Obscure

        /// <summary>
        /// Given keyword, find value assignment and replace with *
        /// </summary>
        public static String ObscureValue(String original, String keyToClear)
        {
            return ObscureValue(original, keyToClear, true);
        }

        /// <summary>
        /// Given keyword, find value assignment and replace with *
        /// </summary>
        public static String ObscureValue(String original, String keyToClear, bool ignoreCase)
        {
            // A word is a run of letters, digits and the quote, brace and parenthesis characters.
            // When any other character ends a word, that word is compared with keyToClear, and
            // secure keeps the result until the next word ends. While secure is set, letters and
            // digits are written as '*'. For example, "pwd='ab1'; user=x" with key "pwd" gives
            // "pwd='***'; user=x", and the key itself stays visible.
            String intervening = "'\"{}()";
            StringBuilder word = new StringBuilder();
            String whichWord = String.Empty;
            bool isLetDig = false;
            bool isInter = false;
            bool secure = false; // Set to true if string should be *'d out.
            foreach (Char c in original)
            {
                isLetDig = Char.IsLetterOrDigit(c);
                isInter = !isLetDig ? (intervening.IndexOf(c) >= 0) : false;
                if (!isLetDig && !isInter)
                {
                    if (whichWord.Length > 0)
                    {
                        // The comparison honours ignoreCase, and the two-argument overload passes
                        // true. A separator that ends no word leaves secure as it was.
                        secure = String.Compare(whichWord, keyToClear, ignoreCase) == 0;
                    }
                    whichWord = String.Empty;
                }
                else
                {
                    whichWord = whichWord + c.ToString();
                }

                // Show a * for letters and digits after the key, else just do the char
                word.Append((secure && isLetDig && !isInter) ? '*' : c);
            }

            return word.ToString();
        }
        #endregion
    }
}
