// Stand-in for the native engine's editing wrapper BlueFusionEdit: the chop table, grammar, vocabularies and
// regexlibs that the program edits are held here in memory, written to and read from plain text files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FendeVel.Platform
{
    public partial class BlueFusionEdit : BlueFusion
    {
        private ChopTableData chop;
        private string chopFile = "";
        private int chopIter;
        private GrammarData grammar;
        private string grammarFile = "";
        private readonly List<LibrarySlot<VocabData>> vocabSlots = new List<LibrarySlot<VocabData>>();
        private readonly List<LibrarySlot<RegexlibData>> regexSlots = new List<LibrarySlot<RegexlibData>>();
        private DataTypeData dataType;

        public override void Close()
        {
            CloseChopTable();
            CloseGrammar();
            vocabSlots.Clear();
            regexSlots.Clear();
            dataType = null;
            base.Close();
        }

        private static bool Fail(string text, out string errMsg)
        {
            errMsg = text;
            return false;
        }

        private static string Join(string path, string file)
        {
            return String.IsNullOrEmpty(path) ? file : Path.Combine(path, file);
        }

        #region chop table

        public bool NewChopTable(out string errMsg)
        {
            errMsg = "";
            chop = new ChopTableData();
            chopFile = "";
            return true;
        }

        public bool ChopTableIsLoaded() { return chop != null; }
        public void UnloadChopTable() { chop = null; }
        public void CloseChopTable() { chop = null; chopFile = ""; }
        public void UpdateChopTableLocaleInfo() { if (chop != null) chop.locale = GetCurrentLocale(); }

        public bool SetChopTableLocaleInfo(out string errMsg)
        {
            errMsg = "";
            if (chop == null)
                return Fail("No chop table is open", out errMsg);
            chop.locale = GetCurrentLocale();
            return true;
        }

        /// <summary>Names the file the open (or a new) chop table is saved to.</summary>
        public bool EditNewChopTable(string path, string fileName, out string errMsg)
        {
            errMsg = "";
            if (String.IsNullOrEmpty(fileName))
                return Fail("No chop table file name", out errMsg);
            if (chop == null)
                chop = new ChopTableData();
            chopFile = Join(path, fileName);
            return true;
        }

        public bool EditChopTable(string fileName, out string errMsg)
        {
            errMsg = "";
            if (!File.Exists(fileName))
                return Fail("Chop table file '" + fileName + "' not found", out errMsg);
            try
            {
                chop = ReadChopTable(fileName);
            }
            catch (Exception ex)
            {
                return Fail("Chop table file '" + fileName + "' can't be read: " + ex.Message, out errMsg);
            }
            chopFile = fileName;
            return true;
        }

        public bool SaveChopTable(out string errMsg)
        {
            errMsg = "";
            if (chop == null || chopFile.Length == 0)
                return Fail("No chop table file is open", out errMsg);
            try
            {
                WriteChopTable(chop, chopFile);
            }
            catch (Exception ex)
            {
                return Fail(ex.Message, out errMsg);
            }
            return true;
        }

        public void SetChopTableVaultInfo(string desc, string longDesc)
        {
            if (chop == null)
                return;
            chop.desc = desc ?? "";
            chop.longDesc = longDesc ?? "";
        }

        public void SetImpSepFlag(bool value) { if (chop != null) chop.impSep = value; }
        public bool GetImpSepFlag() { return chop != null && chop.impSep; }
        public void SetUseChopTableFlag(bool value) { if (chop != null) chop.useTable = value; }
        public bool GetUseChopTableFlag() { return chop == null || chop.useTable; }
        public void SetUseChopRulesFlag(bool value) { if (chop != null) chop.useRules = value; }
        public bool GetUseChopRulesFlag() { return chop == null || chop.useRules; }
        public void SetChopInitFlags(string flags) { if (chop != null) chop.initFlags = flags ?? ""; }
        public void GetChopInitFlags(out string flags) { flags = chop != null ? chop.initFlags : ""; }

        public void GetCharacterClassifications(List<ClassOperInfo> list)
        {
            list.Clear();
            for (int i = 0; i < ClassNames.Length; i++)
                list.Add(new ClassOperInfo { name = ClassNames[i], value = i });
        }

        public void GetCharacterOperations(List<ClassOperInfo> list)
        {
            list.Clear();
            for (int i = 0; i < OperNames.Length; i++)
                list.Add(new ClassOperInfo { name = OperNames[i], value = i });
        }

        /// <summary>A code point the table doesn't list gets the class its Unicode category implies.</summary>
        public bool GetChopTableMetadataByCodePoint(uint codePoint, out int charClass, out int charOper, out string errMsg)
        {
            errMsg = "";
            ChopCharInfo info;
            if (chop != null && chop.chars.TryGetValue(codePoint, out info))
            {
                charClass = info.charClass;
                charOper = info.charOper;
                return true;
            }
            if (codePoint > 0x10FFFF)
            {
                charClass = charOper = 0;
                return Fail("Invalid code point " + codePoint, out errMsg);
            }
            string s = Char.ConvertFromUtf32((int)codePoint);
            DefaultClass(s[0], out charClass, out charOper);
            return true;
        }

        public void SetChopTableMetadataBegin() { }
        public void SetChopTableMetadataEnd() { }

        public bool SetChopTableMetadata(uint codePoint, string charName, int charClass, int charOper, out string errMsg)
        {
            errMsg = "";
            if (chop == null)
                return Fail("No chop table is open", out errMsg);
            if (charClass < 0 || charClass >= ClassNames.Length || charOper < 0 || charOper >= OperNames.Length)
                return Fail("Invalid classification or operation", out errMsg);
            chop.chars[codePoint] = new ChopCharInfo { name = charName, charClass = charClass, charOper = charOper };
            return true;
        }

        public void ClearChopRules() { if (chop != null) chop.rules.Clear(); }

        public bool AddChopRegexRule(string regex, string prereqs, string flags, ChopMode mode, string notes)
        {
            if (chop == null || String.IsNullOrEmpty(regex))
                return false;
            chop.rules.Add(new ChopRuleData { type = ChopRuleType.ChopRegexRule, regex = regex, prereqs = prereqs, flags = flags, mode = mode, notes = notes });
            return true;
        }

        public bool AddChopVocabRule(string vocab, string category, bool unused, string prereqs, string flags, ChopMode mode, string notes)
        {
            if (chop == null || String.IsNullOrEmpty(vocab))
                return false;
            chop.rules.Add(new ChopRuleData { type = ChopRuleType.ChopVocabRule, vocab = vocab, category = category, prereqs = prereqs, flags = flags, mode = mode, notes = notes });
            return true;
        }

        public void ChopRuleIterBegin() { chopIter = 0; }
        public bool ChopRuleIterHasNext() { return chop != null && chopIter < chop.rules.Count; }
        public void ChopRuleIterNext() { chopIter++; }

        public bool ChopRuleIterGet(out ChopRuleType type, out string regex, out string vocab, out string category,
                                    out string prereqs, out string flags, out ChopMode mode, out string notes)
        {
            type = ChopRuleType.ChopRegexRule;
            regex = vocab = category = prereqs = flags = notes = null;
            mode = ChopMode.ChopNone;
            if (!ChopRuleIterHasNext())
                return false;
            ChopRuleData r = chop.rules[chopIter];
            type = r.type;
            regex = r.regex;
            vocab = r.vocab;
            category = r.category;
            prereqs = r.prereqs ?? "";
            flags = r.flags ?? "";
            mode = r.mode;
            notes = r.notes ?? "";
            return true;
        }

        /// <summary>The categories a vocabulary defines; the name may come without its file extension.</summary>
        public bool GetVocabCategoriesForChop(string vocabFileName, List<string> categories, ref string errMsg)
        {
            foreach (string f in new[] { vocabFileName, vocabFileName + ".qkv", vocabFileName + ".qkb" })
                if (File.Exists(f))
                {
                    categories.AddRange(ReadVocab(f).categories.Select(c => c.Key));
                    return true;
                }
            errMsg = "Vocabulary '" + vocabFileName + "' not found";
            return false;
        }

        internal override ChopTableData ChopTableForParse()
        {
            return chop ?? base.ChopTableForParse();
        }

        internal static ChopTableData ReadChopTable(string path)
        {
            var c = new ChopTableData();
            foreach (string[] r in QkbText.Read(path))
            {
                switch (r[0])
                {
                    case "name": c.desc = r[1].Trim(); break;
                    case "description": c.longDesc = r[1].Trim(); break;
                    case "locale": c.locale = r[1].Trim(); break;
                    case "OPTIONS": c.impSep = r[1] == "1"; c.useTable = r[2] == "1"; c.useRules = r[3] == "1"; break;
                    case "FLAGS": c.initFlags = r[1]; break;
                    case "CHAR": c.chars[uint.Parse(r[1])] = new ChopCharInfo { name = r[2], charClass = int.Parse(r[3]), charOper = int.Parse(r[4]) }; break;
                    case "RULE":
                        c.rules.Add(new ChopRuleData { type = (ChopRuleType)Enum.Parse(typeof(ChopRuleType), r[1]), regex = r[2], vocab = r[3], category = r[4], prereqs = r[5], flags = r[6], mode = (ChopMode)Enum.Parse(typeof(ChopMode), r[7]), notes = r[8] });
                        break;
                }
            }
            return c;
        }

        private static void WriteChopTable(ChopTableData c, string path)
        {
            List<string[]> recs = QkbText.LibraryHeader(path, c.desc, c.longDesc, c.locale);
            recs.Add(new[] { "OPTIONS", c.impSep ? "1" : "0", c.useTable ? "1" : "0", c.useRules ? "1" : "0" });
            recs.Add(new[] { "FLAGS", c.initFlags });
            recs.AddRange(c.chars.Select(kv => new[] { "CHAR", kv.Key.ToString(), kv.Value.name, kv.Value.charClass.ToString(), kv.Value.charOper.ToString() }));
            recs.AddRange(c.rules.Select(r => new[] { "RULE", r.type.ToString(), r.regex, r.vocab, r.category, r.prereqs, r.flags, r.mode.ToString(), r.notes }));
            QkbText.Write(path, recs);
        }

        #endregion
    }
}
