/*
 * Supplies fixed choice lists, mostly display strings, for the editors' option pickers. Each
 * property builds its list on first read and returns the same instance on every read after that,
 * so all callers share one list. A change made through one reference is seen everywhere. Only
 * WindowSizeList is computed; the others are literal sets whose order is the order shown to the
 * user.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.Utils {
    public class EnumHelper {
        /// <summary>
        /// Each backing field stays null until its property is first read.
        /// </summary>
        private static IList<string> spellerTypeList;
        private static IList<string> caseTypeListWithNone;
        private static IList<string> caseTypeListWithCustom;
        private static IList<string> caseTypeListWithoutNone;
        private static IList<string> resourceLimitList;
        private static IList<int> treeDepthList;
        private static IList<string> inputLengthList;
        private static IList<string> likeliHood;
        private static IList<string> localPatternLikeliHood;
        private static IList<string> languageRegexLikeliHood;
        private static IList<string> enumEmbedType;
        private static IList<string> windowSizeList;
        private static IList<string> scoringBiasList;

        public static IList<string> SpellerTypeList {
            get {
                if (spellerTypeList == null) {
                    // "Custom" is the last of the four speller levels.
                    spellerTypeList = new List<string> { "High", "Medium", "Low", "Custom" };
                }
                return spellerTypeList;
            }
        }

        /// <summary>
        /// The three case lists share Lowercase, Uppercase and Propercase and differ only in their
        /// leading entry: "(None)", "Custom" or nothing.
        /// </summary>
        public static IList<string> CaseTypeListWithNone {
            get {
                if (caseTypeListWithNone == null) {
                    caseTypeListWithNone = new List<string> { "(None)", "Lowercase", "Uppercase", "Propercase" };
                }
                return caseTypeListWithNone;
            }
        }

        public static IList<string> CaseTypeListWithCustom {
            get {
                if (caseTypeListWithCustom == null) {
                    caseTypeListWithCustom = new List<string> { "Custom", "Lowercase", "Uppercase", "Propercase" };
                }
                return caseTypeListWithCustom;
            }
        }

        public static IList<string> CaseTypeListWithoutNone {
            get {
                if (caseTypeListWithoutNone == null) {
                    caseTypeListWithoutNone = new List<string> { "Lowercase", "Uppercase", "Propercase" };
                }
                return caseTypeListWithoutNone;
            }
        }

        /// <summary>
        /// Six levels in ascending order, with "Intensive" above "Very high".
        /// </summary>
        public static IList<string> ResourceLimitList {
            get {
                if (resourceLimitList == null) {
                    resourceLimitList = new List<string>() {
                        "Very low",
                        "Low",
                        "Medium",
                        "High",
                        "Very high",
                        "Intensive"
                    };
                }
                return resourceLimitList;
            }
        }

        public static IList<int> TreeDepthList {
            get {
                if (treeDepthList == null) {
                    // Depths 5 through 10 inclusive, giving six entries.
                    treeDepthList = new List<int>() { 5, 6, 7, 8, 9, 10 };
                }
                return treeDepthList;
            }
        }

        public static IList<string> InputLengthList {
            get {
                if (inputLengthList == null) {
                    // Three entries, with "Automatic" last.
                    inputLengthList = new List<string>() { "Short", "Long", "Automatic" };
                }
                return inputLengthList;
            }
        }

        public static IList<string> LikeliHood {
            get {
                if (likeliHood == null) {
                    // Five levels ascending from "Very low"; the two lists below run the other
                    // way, descending.
                    likeliHood = new List<string> { "Very low", "Low", "Medium", "High", "Very high" };
                }
                return likeliHood;
            }
        }

        public static IList<string> LocalPatternLikeliHood {
            get {
                if (localPatternLikeliHood == null) {
                    // Seven levels descending from "Always" to "Never", so index 0 is the
                    // strongest and index 6 the weakest.
                    localPatternLikeliHood = new List<string> { "Always", "Very high", "High", "Medium", "Low", "Very low", "Never" };
                }
                return localPatternLikeliHood;
            }
        }

        public static IList<string> LanguageRegexLikeliHood {
            get {
                if (languageRegexLikeliHood == null) {
                    // The same descending scale as LocalPatternLikeliHood but without "Always", so
                    // each shared level sits one index lower; for example "Medium" is at 2 here
                    // and at 3 there.
                    languageRegexLikeliHood = new List<string> { "Very high", "High", "Medium", "Low", "Very low", "Never" };
                }
                return languageRegexLikeliHood;
            }
        }

        public static IList<string> EnumEmbedType {
            get {
                if (enumEmbedType == null) {
                    // "(None)" comes first, followed by the two embed kinds.
                    enumEmbedType = new List<string> { "(None)", "Parse", "Extraction" };
                }
                return enumEmbedType;
            }
        }

        public static IList<string> WindowSizeList {
            get {
                if (windowSizeList == null) {
                    windowSizeList = new List<string>();
                    // One entry per integer from the MIN to the MAX window size inclusive,
                    // formatted as "{n}-Gram". With bounds of 2 and 4 this would yield "2-Gram",
                    // "3-Gram", "4-Gram", and with MIN above MAX the list would be empty.
                    for (uint i = BlueFusionPP.GroupLibSchemeLanguage.MIN_WINDOW_SIZE; i <= BlueFusionPP.GroupLibSchemeLanguage.MAX_WINDOW_SIZE; i++) {
                        windowSizeList.Add(string.Format("{0}-Gram", i, "-gram"));
                    }
                }
                return windowSizeList;
            }
        }

        public static IList<string> ScoringBiasList {
            get {
                if (scoringBiasList == null) {
                    // A symmetric seven-step scale with "Equal" at index 3, running from "Scheme
                    // only" at index 0 to "Regex only" at index 6.
                    scoringBiasList = new List<string> { "Scheme only", "Scheme mostly", "Scheme slightly", "Equal", "Regex slightly", "Regex mostly", "Regex only" };
                }
                return scoringBiasList;
            }
        }
    }
}
