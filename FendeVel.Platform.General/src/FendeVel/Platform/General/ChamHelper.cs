/*
 * Moves values between a Chameleon's typed properties and flat ConfigProperty key/value entries.
 * SetValues(chameleon, config) pushes matching config entries into the Chameleon and returns the
 * rest. SetValues(config, chameleon) writes only changed Chameleon properties back, then calls
 * DropDefaults so entries equal to their defaults disappear. ProcessOther uses GetKeyList to strip
 * every Chameleon-owned key from free text, which leaves only the extra settings.
 */
namespace FendeVel.Platform.General
{
  using System.Collections.Generic;
  using System.Text;
  //--------------------------------------------------------------------------------
  //------------------------------------------------------------------------------
  public static class ChamHelper
  {
    #region ChameleonProperty
    //--------------------------------
    // ChameleonProperty
    //--------------------------------
    public static string ToPropertyString(List<ChameleonProperty> list)
    {
      // Every item, the last one included, is followed by "; ". Two items give "a=1; b=2; " and an
      // empty list gives an empty string.
      var value = new StringBuilder();
      foreach (var item in list)
      {
        value.Append(item.ToPropertyString());
        value.Append("; ");
      }
      return value.ToString();
    }
    #endregion

    #region Chameleon
    //--------------------------------
    public static string ProcessOther(string otherText, Chameleon chameleon, string attrExclude)
    {
      otherText = otherText.Trim();
      var config = new ConfigProperty() { Value = otherText.Trim() };

      // Empty entries are removed first, then the caller's exclusions, then every key the
      // Chameleon owns. The returned text therefore holds only keys that are neither excluded nor
      // Chameleon properties.
      ConfigHelper.CleanVerify(config);
      config.Remove(attrExclude);

      attrExclude = StringUtil.ListToDelimited(GetKeyList(chameleon), ',');
      config.Remove(attrExclude);

      return config.ToPropertyString();
    }

    //--------------------------------
    public static ConfigProperty SetValues(Chameleon chameleon, ConfigProperty config)
    {
      // InitialValue is left alone here, so a matched property whose new value differs from its
      // initial one reports Changed.
      return SetValues(chameleon, config, false);
    }

    //------------------------------------------------------------------------------
    public static ConfigProperty SetValues(Chameleon chameleon, ConfigProperty config, bool initial)
    {
      /* Behavior: If another property is matched, then it's Value.Text is set from config
       *           otherwise it is added to another config with the remaining.
       * Usage:    Extract Chameleon properties from Other text
       */
      var other = new ConfigProperty();
      ChameleonProperty chamProp = null;
      foreach (var configItem in config.Elements)
      {
        if (chameleon.TryGetProperty(configItem.Key, out chamProp))
        {
          chamProp.Value = configItem.Value;
          // With initial set, the loaded value also becomes the baseline, so Changed stays false
          // until the value is edited later.
          if (initial) chamProp.InitialValue = configItem.Value;
        }
        else
        {
          // The input config is not modified; unmatched entries are only collected into the
          // returned config.
          other.Add(configItem);
        }
      }
      return other;
    }

    //--------------------------------
    public static List<string> GetKeyList(Chameleon chameleon)
    {
      var keys = new List<string>();
      foreach (var pair in chameleon.Properties)
      {
        keys.Add(pair.Value.Name);
      }
      return keys;
    }

    //--------------------------------
    public static void SetValues(ConfigProperty config, Chameleon chameleon)
    {
      ConfigProperty configChild;
      // Only properties whose Value differs from InitialValue are written; config entries for
      // unchanged properties keep their text.
      foreach (var chamProp in chameleon.ToChangedList())
      {
        if (config.TryGetProperty(chamProp.Name, out configChild))
        {
          configChild.SetValue(chamProp.Value.ToString());
        }
        else
        {
          config.Add(chamProp.Name, chamProp.Value.ToString());
        }
      }

      // This runs after the writes. A property edited back to its default (default 5, initial 3,
      // now 5) is first written as "5" and then dropped.
      DropDefaults(config, chameleon);
    }

    //------------------------------------------------------------------------------
    public static void DropDefaults(ConfigProperty config, Chameleon chameleon)
    {
      //remove all properties that have the same values as the defaults (from Chameleon)
      ChameleonProperty chamProp;
      var dropList = new List<string>();
      foreach (var configItem in config.Elements)
      {
        // Config keys with no matching Chameleon property are kept; only keys whose property
        // currently equals its default are collected.
        if (chameleon.Properties.TryGetValue(configItem.Key, out chamProp) && chamProp.IsDefaultValue)
        {
          dropList.Add(configItem.Key);
        }
      }

      // Keys are removed in one call after the loop, joined with ','. The call is skipped when
      // nothing matched.
      if(dropList.Count > 0)
        config.Remove(StringUtil.ListToDelimited(dropList, ','));
    }
    #endregion
  }//ChamHelper

}//namespace
