/*
 * Parses and edits the text form of configuration used with ConfigProperty. Entries look like
 * "key=value" separated by ';', and a value in parentheses holds nested entries, as in "a=1;
 * b=(c=2; d=3)". PropertyFromString decides between a single pair and a nested tree, and
 * GetPhrases is the recursive parser that fills a ConfigProperty's Elements. GetSegment,
 * ExtractValueOf and IndexOfKey pull one key's value straight out of raw text without building a
 * tree. The remaining methods merge one config into another, drop empty entries, visit leaf
 * entries, mark entry states and build key lists.
 */
namespace FendeVel.Platform.General
{
  using System;
  using System.Collections.Generic;
  using System.Text;
  //------------------------------------------------------------------------------


  //------------------------------------------------------------------------------
  //------------------------------------------------------------------------------
  //------------------------------------------------------------------------------
  public static class ConfigHelper
  {
    public const char PasswordChar = '*';

    //------------------------------------------------------------------------------
    internal static string TrimExpress(string express)
    {
      //consider:
      //  quotes  - however only necessary around phrases
      //  spaces
      return express.Trim(new char[] { '=', ';', '{', '}', '(', ')', '[', ']', ' ' });
    }

    //------------------------------------------------------------------------------
    public static void SetValues(ConfigProperty config, ConfigProperty other)
    {
      // Existing keys in config take the other's value and new keys are added; keys found only in
      // config stay untouched.
      ConfigProperty configElem;

      foreach (var current in other.Elements)
      {
        if (config.TryGetProperty(current.Key, out configElem))
        {
          configElem.SetValue(current.Value);
        }
        else
        {
          config.Add(current);
        }
      }
    }

    //------------------------------------------------------------------------------
    public static ConfigProperty PropertyFromString(string express)
    {
      /* Behavior: Reads key/value pairs from string as in<key> = <value>, if the
                   value indicates references to children - e.g., ";, ( )" - then
                   the string is traversed as such.
      */
      string value = string.Empty;
      // Without an '=' after the first character, the whole string becomes the key and the value
      // stays empty. "=x" is treated that way too, because its '=' is at index 0.
      string key = express;
      int eqIndex = express.IndexOf('=');
      if (eqIndex > 0)
      {
        //get the key and value!
        key = express.Substring(0, eqIndex);
        // The key part is not trimmed here. The value loses leading and trailing '=', ';',
        // brackets, braces, parentheses and spaces, so "a=(b=1);" leaves the value "b=1" before
        // the complexity check.
        value = express.Substring(eqIndex + 1);
        value = TrimExpress(value);
      }

      var prop = new ConfigProperty();
      // Complex values are parsed from the whole original string, not from the trimmed value. The
      // result's Elements then carry the entries, and its own Key is left unset.
      if (IsComplex(value))
      {
        GetPhrases(express, ref prop);
      }
      else
      {
        prop.Key = key;
        prop.SetValue(value);
      }

      return prop;
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// CleanVerify - remove all Empty or Null entries
    /// </summary>
    /// <param name="config"></param>
    /// <returns>Count of removed </returns>
    public static int CleanVerify(ConfigProperty config)
    {
      //Behavior: Clean removes all properties with an empty/null string for
      //          either the Key or the Value.
      int removeCount = 0;
      // Entries are gathered first and removed after the loop, since the loop walks the same
      // Elements that are being changed.
      var removeList = new List<ConfigProperty>();
      if (config.HasElements)
      {
        string key;
        string value;
        foreach (var prop in config.Elements)
        {
          // A null Key or Value counts as empty.
          key = (prop.Key ?? string.Empty).Trim();
          value = (prop.Value ?? string.Empty).Trim();
          // After trimming, whitespace counts as empty, so an entry "a=  " is removed.
          if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
          {
            removeList.Add(prop);
          }
        }

        //remove empty entries
        foreach (var prop in removeList)
        {
          config.Elements.Remove(prop);
          ++removeCount;
        }
      }
      return removeCount;
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// SetAll - Call IProcesser<ConfigProperty>.Process for each child of the config!
    /// </summary>
    /// <param name="config"></param>
    /// <param name="iProcess"></param>
    public static void SetAll(ConfigProperty config, IProcesser<ConfigProperty> iProcess)
    {
      // Only leaves are processed: a node with children is walked but never passed to Process
      // itself. A config with no children is processed as one leaf.
      if (config.HasElements)
      {
        foreach (var property in config.Elements)
        {
          if (property.HasElements)
          {
            SetAll(property, iProcess);
          }
          else
          {
            iProcess.Process(property);
          }
        }
      }
      else
      {
        iProcess.Process(config);
      }
    }

    //------------------------------------------------------------------------------
    public static void SetFlagsFromOriginal(ConfigProperty target, ConfigProperty original)
    {
      // A null or empty original leaves all states alone. Otherwise every direct child of target
      // becomes New, and those whose key also appears in original become Read; nested children are
      // not visited.
      if (original != null && original.Count > 0)
      {
        //clear the states of the current element
        foreach (var elem in target.Elements)
        {
          elem.State = ConfigState.New;
        }

        //go through the originals to find matches
        foreach (var origElem in original.Elements)
        {
          var targElem = target.Get(origElem.Key);
          if (targElem != null)
          {
            targElem.State = ConfigState.Read;
          }
        }
      }
    }

    #region Process Config Strings from list of Phrases
    //------------------------------------------------------------------------------
    //------------------------------------------------------------------------------
    //------------------------------------------------------------------------------
    internal static bool IsMultiChoiceValue(string express)
    {
      return IsMultiChoice(express, ',');
    }

    //------------------------------------------------------------------------------
    internal static bool IsMultiChoiceKey(string express)
    {
      return IsMultiChoice(express, ',');
    }

    //------------------------------------------------------------------------------
    internal static bool IsMultiChoice(string express, char delimiter)
    {
      // Both multi-choice checks use ',' and need the delimiter after the first character, so
      // "a,b" is multi-choice but ",a" is not.
      return express.IndexOf(delimiter) > 0;
    }

    //------------------------------------------------------------------------------
    internal static bool IsComplex(string express)
    {
      return HasPhrases(express) || HasSubPhrases(express);
    }

    //------------------------------------------------------------------------------
    internal static bool HasKey(string express)
    {
      return (express.IndexOf('=') > 0);
    }

    //------------------------------------------------------------------------------
    internal static bool HasPhrases(string express)
    {
      // Any ';' or '=' anywhere, even at the start, makes the text count as phrases.
      return (express.IndexOfAny(new char[] { ';', '=' }) >= 0);
    }

    //------------------------------------------------------------------------------
    internal static bool HasSubPhrases(string express)
    {
      int startIndex = express.IndexOf('(');
      int endIndex   = express.IndexOf(')');
      // True if either parenthesis appears after the first character. "(a)" is true through its
      // ')' at index 2, but a lone "(" is false.
      return (Math.Max(startIndex, endIndex) > 0);
    }

    //------------------------------------------------------------------------------
    internal static int GetPhrases(string express, ref ConfigProperty propConfig)
    {
      // The parser has two states: before '=' the characters build a key, and after it they build
      // a value until ';', ')' or a nested '('. The return value is how many characters were
      // consumed, so a caller can skip past a nested part.
      int index = 0;
      bool isKeyed = false;
      bool isNew = false;

      string key = string.Empty;
      string val = string.Empty;
      StringBuilder word = new StringBuilder();
      while (index < express.Length)
      {
        var ch = express[index++];

        if (isKeyed)
        {
          switch (ch)
          {
          case '(':
            {
              // Example: for "a=(b=1);c=2" the '(' leaves index at 3. The child reads "b=1)" and
              // returns 4, so the parent resumes at 7 on ';' and then reads c=2.
              var childConfig = new ConfigProperty() { Key = key };
              var subExpress= express.Substring(index);
              index += GetPhrases(subExpress, ref childConfig);
              propConfig.Elements.Add(childConfig);
              isNew = true;
            }
            break;
          case ')':
            val = word.ToString();
            // A ')' closes this nesting level after adding the pending pair.
            propConfig.Elements.Add(new ConfigProperty(key, val));
            return index;
          case ';':
            val = word.ToString();
            // The value is taken as typed, so "a= 1" stores " 1"; only keys go through
            // TrimExpress.
            propConfig.Elements.Add(new ConfigProperty(key, val));

            isNew = true;
            break;
          default:
            word.Append(ch);
            break;
          }
        }
        else
        {
          switch (ch)
          {
          case ';':
            break;
          case ')':
            // A ')' with no pending key ends the level without adding anything, as after "b=1;" in
            // "(b=1;)".
            return index;
          case '=':
            key = word.ToString();
            key = TrimExpress(key);
            word = new StringBuilder();
            isKeyed = true;
            break;
          default:
            word.Append(ch);
            break;
          }
        }

        if (isNew)
        {
          // After a pair or a nested child, key, value and state reset for the next phrase.
          word = new StringBuilder();
          key = string.Empty;
          isKeyed = false;
          isNew = false;
        }
      }//while

      // A final pair with no closing ';' or ')' is added here; text without any '=' adds nothing.
      if (isKeyed)
      {
        val = word.ToString();

        propConfig.Elements.Add(new ConfigProperty(key, val));
      }

      return index;
    }

    //------------------------------------------------------------------------------
    //
    //------------------------------------------------------------------------------
    internal static string GetSegment(string express)
    {
      // Reads one value, stopping at the first ';' outside parentheses or at the parenthesis that
      // brings depth back to 0. The outermost parentheses are dropped and inner ones kept.
      // "(b=1;c=(d));x" gives "b=1;c=(d)" and "5; b=2" gives "5".
      StringBuilder build = new StringBuilder();
      int i = 0;
      int depth = 0;
      while (i < express.Length)
      {
        char c = express[i++];

        if (depth <= 0 && c == ';')
        {
          break;
        }

        if (c == '(')
        {
          if (depth != 0)
            build.Append(c);

          depth++;
        }
        else if (c == ')')
        {
          depth--;
          if (depth == 0)
          {
            break;
          }
          build.Append(c);
        }
        else
        {
          build.Append(c);
        }
      }//while
      return build.ToString().Trim();
    }

    //------------------------------------------------------------------------------
    internal static string ExtractValueOf(string key, string express)
    {
      return ExtractValueOf(key, express, 0);
    }
    internal static string ExtractValueOf(string key, string express, int offset)
    {
      // The offset cuts the text first, so it must be within the string's length.
      express = express.Substring(offset);
      // The key must stand on its own and be followed by '=', so "a" does not match inside "ba=1".
      int indexBegin = IndexOfKey(express, key);
      if (indexBegin >= 0)
      {
        int indexEq = express.IndexOf('=', indexBegin + 1);
        if (indexEq >= 0)
        {
          // Example: key "b" in "a=1; b=(x=2); c=3" is found at 5 and the '=' at 6, and GetSegment
          // of "(x=2); c=3" returns "x=2". Missing keys give an empty string.
          return GetSegment(express.Substring(indexEq + 1));
        }
      }
      return string.Empty;
    }

    //------------------------------------------------------------------------------
    private static int IndexOfKey(string express, string key)
    {
      int index = express.IndexOf(key);
      while (index >= 0)
      {
        // A match counts only at the start or after whitespace, ';', '(', ',' or '{', and only if
        // the next non-space character is '='.
        bool startOk = index == 0 || char.IsWhiteSpace(express[index - 1]) || ";(,{".IndexOf(express[index - 1]) >= 0;
        int after = index + key.Length;
        while (after < express.Length && char.IsWhiteSpace(express[after]))
        {
          after++;
        }
        if (startOk && after < express.Length && express[after] == '=')
        {
          return index;
        }
        if (index >= express.Length)
        {
          break;
        }
        // Example: for key "a" in "ba=1; a=2", the hit at 1 follows 'b' and is rejected, and the
        // search resumes to find the one at 6.
        index = express.IndexOf(key, index + 1);
      }
      return -1;
    }

    //------------------------------------------------------------------------------
    internal static string CommaDelimitedList(List<string> source)
    {
      // An empty source gives an empty string.
      var builder = new StringBuilder();
      foreach (var val in source)
      {
        builder.Append(val);
        builder.Append(',');
      }
      // The comma after the last item is dropped, for example "a,b".
      if (builder.Length > 0)
      {
        builder.Length -= 1;
      }
      return builder.ToString();
    }

    //--
    public static string ProcessText(string value)
    {
      value = value.Trim();
      if (!string.IsNullOrEmpty(value))
      {
        // Non-empty text is set as a ConfigProperty's Value and read back, so the result is
        // whatever form that property stores. Text that is empty after trimming is returned as is.
        value = new ConfigProperty() { Value = value }.Value;
      }

      return value;
    }

    //--
    public static string GetKeys(ConfigProperty config)
    {
      // Child keys are joined with ',' and the last comma is cut; a config without children
      // returns just its own Key.
      var keys = new StringBuilder();
      if (config.HasElements)
      {
        foreach (var chamProperty in config.Elements)
        {
          keys.Append(chamProperty.Key);
          keys.Append(",");
        }
        keys.Length -= 1;
      }
      else
      { 
        keys.Append(config.Key);
      }

      return keys.ToString();
    }

    internal static string GetPrefixedKey(string key, string originalKeys)
    {
      var builder = new StringBuilder();
      if (!string.IsNullOrEmpty(key))
      {
        // originalKeys is split on ',' without trimming, so "b" matches in "a,b" but not in "a,
        // b". A match gives " SET b ", no match gives "b ", and an empty key gives an empty
        // string.
        foreach (var orig in originalKeys.Split(','))
        {
          if (string.Compare(key, orig) == 0)
          {
            builder.Append(" SET ");
            break;
          }
        }

        builder.Append(key);
        builder.Append(' ');
      }

      return builder.ToString();
    }

    #endregion

    #region ConfigProperty
    //--------------------------------
    internal static string ToPropertyString(List<ConfigProperty> list)
    {
      //NOTE: this may be ConfigProperty function
      var value = new StringBuilder();
      // Items are joined with no separator, unlike ChamHelper.ToPropertyString, which adds "; ".
      foreach (var item in list)
      {
        value.Append(item.ToPropertyString());
      }

      return value.ToString();
    }
    #endregion
  }//ConfigHelper
}//namespace
