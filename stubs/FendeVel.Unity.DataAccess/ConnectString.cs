// Stand-in for the native data access layer's connect-string handling: "KEY=value;" pairs, values
// optionally in braces, keys compared without case, order kept.
using System;
using System.Collections.Generic;
using System.Text;

namespace FendeVel.Unity.DataAccess
{
    internal static class ConnectString
    {
        internal static List<KeyValuePair<string, string>> Parse(string text)
        {
            var list = new List<KeyValuePair<string, string>>();
            if (string.IsNullOrEmpty(text))
                return list;
            text = text.Trim();
            if (text.StartsWith("(") && text.EndsWith(")"))
                text = text.Substring(1, text.Length - 2);
            int i = 0;
            while (i < text.Length)
            {
                int eq = text.IndexOf('=', i);
                if (eq < 0)
                    break;
                string key = text.Substring(i, eq - i).Trim();
                int j = eq + 1;
                string value;
                if (j < text.Length && (text[j] == '{' || text[j] == '('))
                {
                    bool brace = text[j] == '{';
                    int close = text.IndexOf(brace ? '}' : ')', j);
                    if (close < 0) close = text.Length - 1;
                    value = brace ? text.Substring(j + 1, close - j - 1) : text.Substring(j, close - j + 1);
                    j = close + 1;
                    int semi = text.IndexOf(';', j);
                    j = semi < 0 ? text.Length : semi + 1;
                }
                else
                {
                    int semi = text.IndexOf(';', j);
                    value = semi < 0 ? text.Substring(j) : text.Substring(j, semi - j);
                    j = semi < 0 ? text.Length : semi + 1;
                }
                key = key.TrimStart(';').Trim();
                if (key.Length > 0)
                    list.Add(new KeyValuePair<string, string>(key, value.Trim()));
                i = j;
            }
            return list;
        }

        internal static string Build(IEnumerable<KeyValuePair<string, string>> pairs)
        {
            var sb = new StringBuilder();
            foreach (var kv in pairs)
            {
                string v = kv.Value ?? "";
                if (v.IndexOf(';') >= 0 && !v.StartsWith("{") && !v.StartsWith("("))
                    v = "{" + v + "}";
                sb.Append(kv.Key).Append('=').Append(v).Append(';');
            }
            return sb.ToString();
        }

        internal static string Get(string text, string key)
        {
            foreach (var kv in Parse(text))
                if (string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase))
                    return kv.Value;
            return "";
        }

        internal static string Set(string text, string key, string value)
        {
            var list = Parse(text);
            list.RemoveAll(kv => string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase));
            list.Insert(0, new KeyValuePair<string, string>(key, value));
            return Build(list);
        }

        internal static string Remove(string text, params string[] keys)
        {
            var list = Parse(text);
            list.RemoveAll(kv => Array.Exists(keys, k => string.Equals(kv.Key, k, StringComparison.OrdinalIgnoreCase)));
            return Build(list);
        }

        /// <summary>Elements added on top of a base string: same keys are replaced.</summary>
        internal static string Merge(string baseText, string overlay)
        {
            var list = Parse(baseText);
            foreach (var kv in Parse(overlay))
            {
                list.RemoveAll(b => string.Equals(b.Key, kv.Key, StringComparison.OrdinalIgnoreCase));
                list.Add(kv);
            }
            return Build(list);
        }

        /// <summary>A user and password added on top of a string: UID and PWD already there are replaced.</summary>
        internal static string MergeCredentials(string text, string userId, string password)
        {
            return Merge(text, Build(new[] {
                new KeyValuePair<string, string>("UID", userId), new KeyValuePair<string, string>("PWD", password) }));
        }

        internal static readonly string[] CredentialKeys = { "UID", "PWD", "USER", "USERNAME", "PASSWORD" };

        /// <summary>What goes to the ODBC driver manager: the layer's own DF* elements are left out.</summary>
        internal static string ForOdbc(string text)
        {
            var list = Parse(text);
            list.RemoveAll(kv => kv.Key.StartsWith("DF", StringComparison.OrdinalIgnoreCase)
                || kv.Key.Equals("CONOPTS", StringComparison.OrdinalIgnoreCase));
            return Build(list);
        }
    }
}
