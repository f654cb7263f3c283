// Stand-in for the native engine wrapper BlueFusion: a QKB folder, its locales and parse definitions, and
// chopping/parsing of a string with the chop table, regexlibs, vocabularies and grammar held by the editor.
// Layout of a QKB here, the one the studio's stand-ins read: <qkb>/locale/<ISO>.loc.qkb (description=, parent=,
// datatype=<name>|<token,token>|<fixed>, definition=<kind>|<data type>|<name>|<owner>|<deprecated>|<replacement>|
// <uses>|<fixed>, a parse definition being of kind 5), followed by this stand-in's own records of what only the parse
// tool holds (see QkbText): DT (a data type's example), PD (a parse definition's chop table, grammar, sought
// category and flags) and PDCAT, PDVOCAB, PDREGEX, PDPRE, PDCATRGX, PDMAP (its other parts). Library files are
// <qkb>/<kind folder>/<item>.<kind extension>.qkb (.qkv for vocabularies), as DFExports names them: name=,
// description=, owner=, locale=, then their content as this stand-in's records.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace FendeVel.Platform
{
    public partial class BlueFusion
    {
        internal string qkbPath = "";
        internal List<LocaleData> locales = new List<LocaleData>();   // current locale first, then its ancestors
        internal ParseDefData currentParseDef;

        public bool Init(string qkbPath, out string errMsg)
        {
            errMsg = "";
            if (String.IsNullOrEmpty(qkbPath) || !Directory.Exists(qkbPath))
            {
                errMsg = "The QKB folder '" + qkbPath + "' does not exist.";
                this.qkbPath = "";
                return false;
            }
            this.qkbPath = qkbPath;
            return true;
        }

        public virtual void Close()
        {
            qkbPath = "";
            locales.Clear();
            currentParseDef = null;
        }

        public string GetQKBPath() { return qkbPath; }
        public string GetLoadedPath() { return qkbPath; }

        internal const string LocaleSuffix = ".loc.qkb";
        internal const string ParseKind = "5";

        internal string LocaleFile(string name) { return Path.Combine(Path.Combine(qkbPath, "locale"), name + LocaleSuffix); }

        /// <summary>Loads the locales named in the list ('|', ';' or ',' between names): the first is current, the rest its ancestors.</summary>
        public LocaleLoadResults LoadLocale(string localeList, bool unused1, bool unused2, bool loadingDefault, out string errMsg)
        {
            errMsg = "";
            string[] names = (localeList ?? "").Split(new[] { '|', ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
            var loaded = new List<LocaleData>();
            var failed = new List<string>();
            foreach (string raw in names)
            {
                string name = raw.Trim().ToUpperInvariant();
                string path = LocaleFile(name);
                if (qkbPath.Length == 0 || !File.Exists(path))
                {
                    failed.Add(name);
                    continue;
                }
                loaded.Add(ReadLocale(name, path));
            }
            if (failed.Count > 0)
                errMsg = "Unable to load locale(s): " + String.Join(", ", failed.ToArray());
            if (loaded.Count == 0)
            {
                if (names.Length == 0)
                    errMsg = "No locale given";
                locales.Clear();
                currentParseDef = null;
                return LocaleLoadResults.qklocFailure;
            }
            string currentName = currentParseDef != null ? currentParseDef.name : null;
            locales = loaded;
            currentParseDef = null;
            if (currentName != null)
                currentParseDef = locales[0].parseDefs.FirstOrDefault(p => p.name == currentName);
            return failed.Count == 0 ? LocaleLoadResults.Success : LocaleLoadResults.FailureAtLeastOneLocale;
        }

        public string GetCurrentLocale() { return locales.Count > 0 ? locales[0].name : ""; }

        public string GetCurrentLocaleDescription()
        {
            if (locales.Count == 0)
                return "";
            return locales[0].desc.Length > 0 ? locales[0].desc : locales[0].name;
        }

        public void GetCurrLocaleAndAncestors(List<string> names)
        {
            names.Clear();
            foreach (LocaleData l in locales)
                names.Add(l.name);
        }

        public bool GetAvailableLocales(List<LocaleInfo> list)
        {
            list.Clear();
            string dir = Path.Combine(qkbPath, "locale");
            if (qkbPath.Length == 0 || !Directory.Exists(dir))
                return false;
            foreach (string f in Directory.GetFiles(dir, "*" + LocaleSuffix).OrderBy(s => s, StringComparer.Ordinal))
            {
                string name = Path.GetFileName(f);
                name = name.Substring(0, name.Length - LocaleSuffix.Length).ToUpperInvariant();
                LocaleData l = ReadLocale(name, f);
                list.Add(new LocaleInfo { localeName = name, localeDesc = l.desc.Length > 0 ? l.desc : name });
            }
            return true;
        }

        public string GetVocabularyLikelihood(int likelihood)
        {
            switch (likelihood)
            {
                case 10: return "Very Low";
                case 30: return "Low";
                case 50: return "Medium";
                case 70: return "High";
                case 90: return "Very High";
                default: return "Unknown";
            }
        }

        public string GenericUppercase(string text) { return (text ?? "").ToUpperInvariant(); }

        #region data types and parse definitions

        public bool GetDataTypeList(List<DataTypeInfo> list)
        {
            list.Clear();
            if (locales.Count == 0)
                return false;
            var seen = new HashSet<string>();
            foreach (LocaleData l in locales)
                foreach (DataTypeData dt in l.dataTypes)
                    if (seen.Add(dt.name))
                        list.Add(new DataTypeInfo { name = dt.name, index = dt.index });
            return true;
        }

        public bool GetParseDefinitionList(List<ParseDefnInfo> list)
        {
            list.Clear();
            if (locales.Count == 0)
                return false;
            for (int depth = 0; depth < locales.Count; depth++)
                for (int i = 0; i < locales[depth].parseDefs.Count; i++)
                {
                    ParseDefData pd = locales[depth].parseDefs[i];
                    list.Add(new ParseDefnInfo { name = pd.name, index = (uint)i, dtype_index = pd.dtIndex, locale = (uint)depth, locale_depth = depth });
                }
            return true;
        }

        /// <summary>Looks the name up among the current locale's definitions.</summary>
        public bool ParseDefinitionExists(string name, bool anyDataType, out uint dtIndex, out uint index)
        {
            dtIndex = 0;
            index = 0;
            if (locales.Count == 0)
                return false;
            List<ParseDefData> defs = locales[0].parseDefs;
            for (int i = 0; i < defs.Count; i++)
                if (String.Equals(defs[i].name, name, StringComparison.OrdinalIgnoreCase))
                {
                    dtIndex = defs[i].dtIndex;
                    index = (uint)i;
                    return true;
                }
            return false;
        }

        /// <summary>Makes a definition current; one of an ancestor locale is copied into the current locale.</summary>
        public bool LoadParseDefinition(uint index, uint locale, out string errMsg)
        {
            errMsg = "";
            LocaleData l = locale < locales.Count ? locales[(int)locale] : null;
            if (l == null || index >= l.parseDefs.Count)
            {
                errMsg = "Parse definition " + index + " not found in locale '" + locale + "'";
                return false;
            }
            if (l == locales[0])
                currentParseDef = l.parseDefs[(int)index];
            else
            {
                currentParseDef = l.parseDefs[(int)index].Copy();
                locales[0].parseDefs.Add(currentParseDef);
            }
            return true;
        }

        #endregion

        #region chopping and parsing

        /// <summary>Chops with the chop table being edited (or the definition's one): separators, implicit
        /// separation between letters and digits, and regex chop rules.</summary>
        public bool ChopString(string text, List<string> tokens, out string errMsg)
        {
            errMsg = "";
            tokens.Clear();
            if (text == null)
                return true;
            ChopTableData table = ChopTableForParse();
            bool useTable = table == null || table.useTable;
            var breaksBefore = new HashSet<int>();
            var breaksAfter = new HashSet<int>();
            if (table != null && table.useRules)
            {
                foreach (ChopRuleData rule in table.rules.Where(r => r.type == ChopRuleType.ChopRegexRule && !String.IsNullOrEmpty(r.regex)))
                {
                    MatchCollection mc;
                    try { mc = Regex.Matches(text, rule.regex); }
                    catch (ArgumentException ex) { errMsg = "Invalid chop rule expression '" + rule.regex + "': " + ex.Message; return false; }
                    foreach (Match m in mc)
                    {
                        if (m.Length == 0)
                            continue;
                        if (rule.mode == ChopMode.ChopBefore || rule.mode == ChopMode.ChopBoth)
                            breaksBefore.Add(m.Index);
                        if (rule.mode == ChopMode.ChopAfter || rule.mode == ChopMode.ChopBoth)
                            breaksAfter.Add(m.Index + m.Length - 1);
                    }
                }
            }
            var current = new StringBuilder();
            Action flush = () => { if (current.Length > 0) { tokens.Add(current.ToString()); current.Length = 0; } };
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                int cls, oper;
                CharClass(table, c, useTable, out cls, out oper);
                if (breaksBefore.Contains(i))
                    flush();
                if (table != null && table.impSep && current.Length > 0 && (Char.IsDigit(c) != Char.IsDigit(current[current.Length - 1])) && Char.IsLetterOrDigit(c) && Char.IsLetterOrDigit(current[current.Length - 1]))
                    flush();
                switch (cls)
                {
                    case ClassFullSeparator:
                        flush();
                        if (oper != OperTrim)
                            tokens.Add(c.ToString());
                        break;
                    case ClassChopBefore:
                        flush();
                        current.Append(c);
                        break;
                    case ClassChopAfter:
                        current.Append(c);
                        flush();
                        break;
                    case ClassChopBoth:
                        flush();
                        tokens.Add(c.ToString());
                        break;
                    default:
                        current.Append(c);
                        break;
                }
                if (breaksAfter.Contains(i))
                    flush();
            }
            flush();
            return true;
        }

        internal const int ClassLetter = 0, ClassChopBefore = 1, ClassChopAfter = 2, ClassNumber = 3, ClassSymbol = 4, ClassChopBoth = 5, ClassFullSeparator = 6, OperTrim = 1;

        internal static readonly string[] ClassNames = { "Letter", "Chop before", "Chop after", "Number", "Symbol", "Chop before and after", "Full separator" };
        internal static readonly string[] OperNames = { "None", "Trim" };

        internal static void DefaultClass(char c, out int cls, out int oper)
        {
            oper = 0;
            if (Char.IsWhiteSpace(c)) { cls = ClassFullSeparator; oper = OperTrim; }
            else if (Char.IsLetter(c)) cls = ClassLetter;
            else if (Char.IsDigit(c)) cls = ClassNumber;
            else cls = ClassSymbol;
        }

        private static void CharClass(ChopTableData table, char c, bool useTable, out int cls, out int oper)
        {
            ChopCharInfo info;
            if (useTable && table != null && table.chars.TryGetValue(c, out info))
            {
                cls = info.charClass;
                oper = info.charOper;
            }
            else
            {
                DefaultClass(c, out cls, out oper);
                if (!useTable && cls != ClassFullSeparator)
                    cls = ClassLetter;
            }
        }

        internal virtual ChopTableData ChopTableForParse()
        {
            if (currentParseDef != null && File.Exists(currentParseDef.chopTable))
                return BlueFusionEdit.ReadChopTable(currentParseDef.chopTable);
            return null;
        }

        internal virtual IEnumerable<RegexlibData> RegexlibsForParse()
        {
            if (currentParseDef == null)
                yield break;
            foreach (string f in currentParseDef.normalRegexlibs)
                if (File.Exists(f))
                    yield return BlueFusionEdit.ReadRegexlib(f);
        }

        internal virtual IEnumerable<VocabData> VocabsForParse()
        {
            if (currentParseDef == null)
                yield break;
            foreach (var v in currentParseDef.vocabs)
                if (File.Exists(v.Key))
                    yield return BlueFusionEdit.ReadVocab(v.Key);
        }

        internal virtual GrammarData GrammarForParse()
        {
            if (currentParseDef != null && File.Exists(currentParseDef.grammar))
                return BlueFusionEdit.ReadGrammar(currentParseDef.grammar);
            return null;
        }

        /// <summary>Applies each expression of the definition's regexlibs, in order, to the whole token.</summary>
        public string AllRegexlibMatchAndReplace(string token)
        {
            return ApplyRegexlibs(token, RegexlibsForParse());
        }

        /// <summary>Applies each expression of the regexlibs, in order, to the whole token.</summary>
        private static string ApplyRegexlibs(string token, IEnumerable<RegexlibData> libs)
        {
            foreach (RegexlibData lib in libs)
                foreach (RegexRuleData rule in lib.rules)
                {
                    if (String.IsNullOrEmpty(rule.regex))
                        continue;
                    try
                    {
                        token = Regex.Replace(token, "^(?:" + rule.regex + ")$", rule.substitution ?? "");
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            return token;
        }

        /// <summary>Chops, uppercases and normalises the text, gives each word its vocabulary categories, and looks for
        /// a derivation of the definition's sought category over all words with the grammar's rules.</summary>
        public ParseResultCodes ParseStringWithInfo(string text, List<ParseResultInfo> result, out string resultStr)
        {
            result.Clear();
            resultStr = "";
            var tokens = new List<string>();
            string err;
            if (!ChopString(text, tokens, out err))
                return ParseResultCodes.ParseNoSolution;
            var words = new List<ParseResultInfo>();
            var wordCats = new List<List<string>>();
            List<VocabData> vocabs = VocabsForParse().ToList();
            List<RegexlibData> regexlibs = RegexlibsForParse().ToList();
            foreach (string tok in tokens)
            {
                string w = ApplyRegexlibs(GenericUppercase(tok), regexlibs);
                if (w.Length == 0)
                    continue;
                words.Add(new ParseResultInfo { word = w, orig_word = tok });
                var cats = new List<KeyValuePair<string, int>>();
                foreach (VocabData v in vocabs)
                    foreach (VocabWordData vw in v.words)
                        if (vw.word == w)
                            cats.AddRange(vw.categories);
                if (cats.Count == 0 && w.All(Char.IsDigit))
                    cats.Add(new KeyValuePair<string, int>("NUM", 50));
                wordCats.Add(cats.OrderByDescending(c => c.Value).Select(c => c.Key).Distinct().ToList());
            }

            GrammarData grammar = GrammarForParse();
            string sought = currentParseDef != null ? currentParseDef.soughtCategory : "";
            ParseNode root = null;
            if (grammar != null && !String.IsNullOrEmpty(sought) && words.Count > 0)
            {
                var p = new Parser(grammar, wordCats);
                root = p.Match(sought, 0, 0).FirstOrDefault(n => n.end == words.Count);
            }

            if (root == null)
            {
                for (int i = 0; i < words.Count; i++)
                {
                    if (wordCats[i].Count > 0)
                        words[i].word_cats.Add(new ParseResultCatInfo { abbrev = wordCats[i][0], id = 0 });
                    result.Add(words[i]);
                }
                resultStr = String.Join(" ", words.Select((w, i) => wordCats[i].Count > 0 ? wordCats[i][0] : "?").ToArray());
                return ParseResultCodes.ParseNoSolution;
            }

            int nextId = 1;
            root.Number(ref nextId);
            var chains = new List<ParseResultCatInfo>[words.Count];
            root.Collect(new List<ParseResultCatInfo>(), chains);
            for (int i = 0; i < words.Count; i++)
            {
                words[i].word_cats.AddRange(chains[i]);
                result.Add(words[i]);
            }
            resultStr = String.Join(" ", chains.Select(c => c[0].abbrev).ToArray());
            return ParseResultCodes.ParseSolution;
        }

        private class ParseNode
        {
            public string cat;
            public int start, end, id;
            public List<ParseNode> children = new List<ParseNode>();

            public void Number(ref int next)
            {
                if (children.Count > 0)
                    id = next++;
                foreach (ParseNode c in children)
                    c.Number(ref next);
            }

            // Each word's chain runs from its basic category up to the root.
            public void Collect(List<ParseResultCatInfo> above, List<ParseResultCatInfo>[] chains)
            {
                var here = new ParseResultCatInfo { abbrev = cat, id = id };
                if (children.Count == 0)
                {
                    var chain = new List<ParseResultCatInfo> { here };
                    for (int i = above.Count - 1; i >= 0; i--)
                        chain.Add(above[i]);
                    chains[start] = chain;
                    return;
                }
                above.Add(here);
                foreach (ParseNode c in children)
                    c.Collect(above, chains);
                above.RemoveAt(above.Count - 1);
            }
        }

        private class Parser
        {
            private readonly Dictionary<string, GrammarCategoryData> cats;
            private readonly List<List<string>> wordCats;

            public Parser(GrammarData g, List<List<string>> wordCats)
            {
                cats = new Dictionary<string, GrammarCategoryData>();
                foreach (GrammarCategoryData c in g.categories)
                    cats[c.abbrev] = c;
                this.wordCats = wordCats;
            }

            public IEnumerable<ParseNode> Match(string cat, int start, int depth)
            {
                if (depth > 64 || start > wordCats.Count)
                    yield break;
                GrammarCategoryData data;
                if (cats.TryGetValue(cat, out data) && data.rules.Count > 0)
                {
                    foreach (GrammarRuleData rule in data.rules.OrderByDescending(r => r.priority))
                        foreach (List<ParseNode> seq in MatchSeq(rule.categories, 0, start, depth + 1))
                        {
                            var node = new ParseNode { cat = cat, start = start, end = seq.Count > 0 ? seq[seq.Count - 1].end : start };
                            node.children.AddRange(seq);
                            if (node.end > start)
                                yield return node;
                        }
                }
                else if (start < wordCats.Count && wordCats[start].Contains(cat))
                    yield return new ParseNode { cat = cat, start = start, end = start + 1 };
            }

            private IEnumerable<List<ParseNode>> MatchSeq(List<string> seq, int i, int start, int depth)
            {
                if (i == seq.Count)
                {
                    yield return new List<ParseNode>();
                    yield break;
                }
                foreach (ParseNode first in Match(seq[i], start, depth))
                    foreach (List<ParseNode> rest in MatchSeq(seq, i + 1, first.end, depth))
                    {
                        rest.Insert(0, first);
                        yield return rest;
                    }
            }
        }

        #endregion

        #region locale files

        /// <summary>A data type's index is its place among the locale's data types; a parse definition whose data type
        /// is not the locale's own (but a parent's) keeps its data type name and gets no index of it.</summary>
        internal static LocaleData ReadLocale(string name, string path)
        {
            var l = new LocaleData { name = name };
            var byName = new Dictionary<string, ParseDefData>();
            List<string[]> recs = QkbText.Read(path);
            foreach (string[] r in recs)
            {
                string[] f = SharedFields(r);
                if (r[0] == "description")
                    l.desc = r[1].Trim();
                else if (r[0] == "datatype")
                {
                    var dt = new DataTypeData { name = f[0], index = (uint)l.dataTypes.Count, fixedFlag = f[2] };
                    dt.tokens.AddRange(f[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()));
                    l.dataTypes.Add(dt);
                }
                else if (r[0] == "definition" && f[0] == ParseKind)
                {
                    DataTypeData dt = l.dataTypes.FirstOrDefault(d => d.name == f[1]);
                    var pd = new ParseDefData { name = f[2], dtIndex = dt != null ? dt.index : uint.MaxValue, owner = f[3], shared = f.Take(8).ToArray() };
                    l.parseDefs.Add(pd);
                    byName[pd.name] = pd;
                }
            }
            foreach (string[] r in recs)
            {
                ParseDefData pd;
                if (r[0] == "DT")
                    l.dataTypes.Where(d => d.name == r[1]).ToList().ForEach(d => d.example = r[2]);
                if (r.Length < 2 || !byName.TryGetValue(r[1], out pd))
                    continue;
                switch (r[0])
                {
                    case "PD": pd.chopTable = r[2]; pd.grammar = r[3]; pd.soughtCategory = r[4]; pd.surface = r[5] == "1"; pd.valid = r[6] == "1"; break;
                    case "PDCAT": pd.defaultCategories.Add(new DefaultCategoryInfo { abbrev = r[2], likelihood = int.Parse(r[3]) }); break;
                    case "PDVOCAB": pd.vocabs.Add(new KeyValuePair<string, bool>(r[2], r[3] == "1")); break;
                    case "PDREGEX": pd.normalRegexlibs.Add(r[2]); break;
                    case "PDPRE": pd.preprocRegexlibs.Add(r[2]); break;
                    case "PDCATRGX": pd.catRegexlibs.Add(new KeyValuePair<string, string>(r[2], r[3])); break;
                    case "PDMAP": pd.tokenCategoryMappings.Add(new KeyValuePair<string, string>(r[2], r[3])); break;
                }
            }
            return l;
        }

        /// <summary>The '|' fields of a shared line, at least eight of them.</summary>
        private static string[] SharedFields(string[] r)
        {
            return r[1].Split('|').Select(s => s.Trim()).Concat(Enumerable.Repeat("", 8)).ToArray();
        }

        /// <summary>Writes the locale file. The lines of the file that this stand-in doesn't hold (parent=, definitions of
        /// other kinds, other keys) stay; a parse definition keeps the shared fields it was read with (deprecation, fixed).</summary>
        internal static void WriteLocale(LocaleData l, string path)
        {
            var recs = new List<string[]> { new[] { "description", l.desc } };
            if (File.Exists(path))
                recs.AddRange(QkbText.Read(path).Where(r => QkbText.Shared(r[0]) && r[0] != "description" && r[0] != "datatype"
                    && !(r[0] == "definition" && SharedFields(r)[0] == ParseKind)));
            recs.AddRange(l.dataTypes.Select(dt => new[] { "datatype", dt.name + "|" + String.Join(",", dt.tokens.ToArray()) + "|" + dt.fixedFlag }));
            foreach (ParseDefData pd in l.parseDefs)
            {
                string[] f = (pd.shared ?? new[] { ParseKind, "", "", "", "0", "", "", "" }).ToArray();
                DataTypeData dt = l.dataTypes.FirstOrDefault(d => d.index == pd.dtIndex);
                f[1] = dt != null ? dt.name : f[1];
                f[2] = pd.name;
                f[3] = pd.owner;
                var uses = new[] { pd.chopTable, pd.grammar }.Concat(pd.vocabs.Select(v => v.Key)).Concat(pd.normalRegexlibs).Concat(pd.preprocRegexlibs)
                    .Concat(pd.catRegexlibs.Select(c => c.Value)).Where(u => !String.IsNullOrEmpty(u)).Select(Path.GetFileNameWithoutExtension).Distinct().ToArray();
                f[6] = uses.Length > 0 ? String.Join(",", uses) : f[6];
                recs.Add(new[] { "definition", String.Join("|", f) });
            }
            recs.AddRange(l.dataTypes.Select(dt => new[] { "DT", dt.name, dt.example }));
            foreach (ParseDefData pd in l.parseDefs)
            {
                recs.Add(new[] { "PD", pd.name, pd.chopTable, pd.grammar, pd.soughtCategory ?? "", pd.surface ? "1" : "0", pd.valid ? "1" : "0" });
                recs.AddRange(pd.defaultCategories.Select(c => new[] { "PDCAT", pd.name, c.abbrev, c.likelihood.ToString() }));
                recs.AddRange(pd.vocabs.Select(v => new[] { "PDVOCAB", pd.name, v.Key, v.Value ? "1" : "0" }));
                recs.AddRange(pd.normalRegexlibs.Select(f => new[] { "PDREGEX", pd.name, f }));
                recs.AddRange(pd.preprocRegexlibs.Select(f => new[] { "PDPRE", pd.name, f }));
                recs.AddRange(pd.catRegexlibs.Select(c => new[] { "PDCATRGX", pd.name, c.Key, c.Value }));
                recs.AddRange(pd.tokenCategoryMappings.Select(c => new[] { "PDMAP", pd.name, c.Key, c.Value }));
            }
            QkbText.Write(path, recs);
        }

        #endregion

        /// <summary>Reads the vault description and long description kept in a QKB file.</summary>
        public bool GetVaultFileInfo(string fileName, out string desc, out string longDesc)
        {
            return QkbText.ReadVaultInfo(fileName, out desc, out longDesc);
        }
    }
}
