/*
 * Holds the form's shared sort settings, two file extensions and the nested data classes it works
 * with. DataInfo stands for one data entry: its original text, counts, a completion percentage,
 * two status strings and an ordered list of DataWordInfo. Each DataWordInfo ties a word, and the
 * word it came from, to a CategoryInfo. CategoryInfo objects refer to one another through a child
 * category and a list of rule categories, so categories form linked structures rather than a flat
 * list. WordFreqInfo instead names its category by a plain string beside a word and its count.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security;

namespace FendeVel.ParseTool
{
	public partial class ParseToolForm : Form
	{
        /// <summary>
        /// Static, so every instance of the form shares the chosen sort column and direction; all
        /// four start at zero.
        /// </summary>
        static int dataSortCol = 0;
        static int dataSortDir = 0;
        static int elementSortCol = 0;
        static int elementSortDir = 0;
        /// <summary>
        /// Static readonly, so these two extension strings are set once and shared by all instances
        /// of the form.
        /// </summary>
        static readonly string encryptExtension = ".qkb";
        static readonly string encryptExtensionVocab = ".qkv";

        class CategoryInfo
        {
            string  abbrev = "";
            /// <summary>
            /// A new category starts at level 1, not 0.
            /// </summary>
            int     level = 1;
            bool    derived;
            CategoryInfo childCat;
            /// <summary>
            /// Created with the object and exposed through a getter only, so callers can add to or
            /// clear the list but cannot replace it.
            /// </summary>
            List<CategoryInfo> ruleCats = new List<CategoryInfo>();

            public CategoryInfo() { }

            public string Abbrev { get { return abbrev; } set { abbrev = value; } }
            public bool Derived { get { return derived; } set { derived = value; } }
            public int Level { get { return level; } set { level = value; } }
            public CategoryInfo ChildCategory { get { return childCat; } set { childCat = value; } }
            public List<CategoryInfo> RuleCategories { get { return ruleCats; } }
        }

        class DataWordInfo
        {
            string  word = "";
            string  origWord = "";
            /// <summary>
            /// Null until a category is assigned through Category.
            /// </summary>
            CategoryInfo catInfo;

            public DataWordInfo() { }

            public string Word { get { return word; } set { word = value; } }
            public string OrigWord { get { return origWord; } set { origWord = value; } }
            public CategoryInfo Category { get { return catInfo; } set { catInfo = value; } }
        }

        class WordFreqInfo
        {
            string  word = "";
            int     count;
            string  category = "";

            public WordFreqInfo() { }

            public string Word { get { return word; } set { word = value; } }
            public int Count { get { return count; } set { count = value; } }
            public string Category { get { return category; } set { category = value; } }
        }

        class DataInfo
        {
            string  origData = "";
            int     freqCount;
            int     catCount;
            int     pctComplete;
            string  rootCatRule = "";
            string  chopError = "";

            /// <summary>
            /// Built with the entry and reachable only through a getter, so the list keeps its
            /// identity while words are added or removed.
            /// </summary>
            List<DataWordInfo> words = new List<DataWordInfo>();

            public DataInfo() { }

            public string OrigData { get { return origData; } set { origData = value; } }
            public int FreqCount { get { return freqCount; } set { freqCount = value; } }
            public int CatCount { get { return catCount; } set { catCount = value; } }
            public int PctComplete { get { return pctComplete; } set { pctComplete = value; } }
            public string RootCatRule { get { return rootCatRule; } set { rootCatRule = value; } }
            public string ChopError { get { return chopError; } set { chopError = value; } }

            public List<DataWordInfo> Words { get { return words; } }
        }
	}
}
