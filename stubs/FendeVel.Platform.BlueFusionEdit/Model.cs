// Part of the stand-in for the native engine wrapper: the in-memory form of the QKB files it keeps.
using System.Collections.Generic;

namespace FendeVel.Platform
{
    internal class ChopCharInfo
    {
        public string name;
        public int charClass;
        public int charOper;
    }

    internal class ChopRuleData
    {
        public ChopRuleType type;
        public string regex;
        public string vocab;
        public string category;
        public string prereqs;
        public string flags;
        public ChopMode mode;
        public string notes;
    }

    internal class ChopTableData
    {
        public string desc = "", longDesc = "", locale = "";
        public bool impSep, useTable = true, useRules = true;
        public string initFlags = "";
        public SortedDictionary<uint, ChopCharInfo> chars = new SortedDictionary<uint, ChopCharInfo>();
        public List<ChopRuleData> rules = new List<ChopRuleData>();
    }

    internal class GrammarRuleData
    {
        public int priority;
        public List<string> categories = new List<string>();
    }

    internal class GrammarCategoryData
    {
        public string abbrev, desc;
        public List<GrammarRuleData> rules = new List<GrammarRuleData>();
    }

    internal class GrammarData
    {
        public string desc = "", longDesc = "", locale = "";
        public List<GrammarCategoryData> categories = new List<GrammarCategoryData>();
    }

    internal class VocabWordData
    {
        public string word;
        public List<KeyValuePair<string, int>> categories = new List<KeyValuePair<string, int>>();
    }

    internal class VocabData
    {
        public string desc = "", longDesc = "";
        public List<KeyValuePair<string, string>> categories = new List<KeyValuePair<string, string>>();
        public List<VocabWordData> words = new List<VocabWordData>();
    }

    internal class RegexRuleData
    {
        public string regex, substitution, notes;
    }

    internal class RegexlibData
    {
        public string desc = "", longDesc = "";
        public List<RegexRuleData> rules = new List<RegexRuleData>();
    }

    /// <summary>A vocabulary or regexlib slot of the definition being edited: its file and, once loaded, its content.</summary>
    internal class LibrarySlot<T> where T : class
    {
        public string fileName = "";
        public T data;
        public bool dirty;
        public bool needsReload;
    }

    internal class DataTypeData
    {
        public string name, example = "", fixedFlag = "";
        public uint index;
        public bool isNew;
        public List<string> tokens = new List<string>();
    }

    internal class ParseDefData
    {
        public string name;
        public uint dtIndex;
        public string chopTable = "", grammar = "", soughtCategory = "", owner = "";
        public bool surface, valid;
        /// <summary>The fields of the definition's shared line as read (null for a new one).</summary>
        public string[] shared;
        public List<DefaultCategoryInfo> defaultCategories = new List<DefaultCategoryInfo>();
        public List<KeyValuePair<string, bool>> vocabs = new List<KeyValuePair<string, bool>>();
        public List<string> normalRegexlibs = new List<string>();
        public List<string> preprocRegexlibs = new List<string>();
        public List<KeyValuePair<string, string>> catRegexlibs = new List<KeyValuePair<string, string>>();
        public List<KeyValuePair<string, string>> tokenCategoryMappings = new List<KeyValuePair<string, string>>();

        public ParseDefData Copy()
        {
            var c = (ParseDefData)MemberwiseClone();
            c.defaultCategories = new List<DefaultCategoryInfo>(defaultCategories);
            c.vocabs = new List<KeyValuePair<string, bool>>(vocabs);
            c.normalRegexlibs = new List<string>(normalRegexlibs);
            c.preprocRegexlibs = new List<string>(preprocRegexlibs);
            c.catRegexlibs = new List<KeyValuePair<string, string>>(catRegexlibs);
            c.tokenCategoryMappings = new List<KeyValuePair<string, string>>(tokenCategoryMappings);
            return c;
        }
    }

    internal class LocaleData
    {
        public string name, desc = "";
        public List<DataTypeData> dataTypes = new List<DataTypeData>();
        public List<ParseDefData> parseDefs = new List<ParseDefData>();
    }
}
