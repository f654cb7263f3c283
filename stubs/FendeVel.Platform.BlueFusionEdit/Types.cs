// Stand-in for the native engine wrapper's value types (BlueFusion / BlueFusionEdit).
using System.Collections.Generic;

namespace FendeVel.Platform
{

    public enum LocaleLoadResults { Success, FailureAtLeastOneLocale, qklocFailure }

    public enum ParseResultCodes { ParseSolution, ParseNoSolution, ParseMixed, ParseVariable }

    public enum ChopMode
    {
        ChopNone = 0, ChopBefore = 1, ChopAfter = 2, ChopBoth = 3,
        None = ChopNone, Before = ChopBefore, After = ChopAfter, Both = ChopBoth
    }

    public enum ChopRuleType { ChopRegexRule, ChopVocabRule }

    public class ClassOperInfo
    {
        public string name;
        public int value;
    }

    public class DefaultCategoryInfo
    {
        public string abbrev;
        public int likelihood;
    }

    public class DataTypeInfo
    {
        public string name;
        public uint index;
    }

    public class ParseDefnInfo
    {
        public string name;
        public uint index;
        public uint dtype_index;
        /// <summary>Position of the definition's locale: 0 the current one, then its ancestors.</summary>
        public uint locale;
        public int locale_depth;
    }

    public class LocaleInfo
    {
        public string localeName;
        public string localeDesc;
    }

    public class ParseResultCatInfo
    {
        public string abbrev;
        public int id;
    }

    public class ParseResultInfo
    {
        public string word;
        public string orig_word;
        public List<ParseResultCatInfo> word_cats = new List<ParseResultCatInfo>();
    }
}
