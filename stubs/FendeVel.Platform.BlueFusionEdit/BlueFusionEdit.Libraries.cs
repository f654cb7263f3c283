// Stand-in for the native engine's editing wrapper BlueFusionEdit: the vocabulary and regexlib slots of the
// definition being edited (slot i is row i of the program's list), their words, categories and expressions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FendeVel.Platform
{
    public partial class BlueFusionEdit
    {
        private static bool Slot<T>(List<LibrarySlot<T>> slots, int index, out LibrarySlot<T> slot, out string errMsg) where T : class
        {
            errMsg = "";
            slot = null;
            if (index < 0 || index >= slots.Count)
                return Fail("Library index " + index + " out of range", out errMsg);
            slot = slots[index];
            return true;
        }

        private static bool SetSlot<T>(List<LibrarySlot<T>> slots, int index, string fileName, out string errMsg) where T : class
        {
            errMsg = "";
            if (index < 0 || index > slots.Count)
                return Fail("Library index " + index + " out of range", out errMsg);
            if (index == slots.Count)
                slots.Add(new LibrarySlot<T>());
            slots[index] = new LibrarySlot<T> { fileName = fileName ?? "" };
            return true;
        }

        private static bool Move<T>(List<LibrarySlot<T>> slots, int index, int by, out string errMsg) where T : class
        {
            errMsg = "";
            int to = index + by;
            if (index < 0 || index >= slots.Count || to < 0 || to >= slots.Count)
                return Fail("Library index " + index + " can't be moved", out errMsg);
            LibrarySlot<T> s = slots[index];
            slots.RemoveAt(index);
            slots.Insert(to, s);
            return true;
        }

        private static bool Delete<T>(List<LibrarySlot<T>> slots, int index, out string errMsg) where T : class
        {
            LibrarySlot<T> s;
            if (!Slot(slots, index, out s, out errMsg))
                return false;
            slots.RemoveAt(index);
            return true;
        }

        #region vocabularies

        public bool SetVocabularyLibraryInfo(int index, string fileName, out string errMsg) { return SetSlot(vocabSlots, index, fileName, out errMsg); }
        public bool DeleteVocabularyLibraryInfo(int index, out string errMsg) { return Delete(vocabSlots, index, out errMsg); }
        public bool MoveUpVocabularyLibraryInfo(int index, out string errMsg) { return Move(vocabSlots, index, -1, out errMsg); }
        public bool MoveDownVocabularyLibraryInfo(int index, out string errMsg) { return Move(vocabSlots, index, 1, out errMsg); }

        public void VocabularyHasFilename(int index, ref bool hasFileName)
        {
            hasFileName = index >= 0 && index < vocabSlots.Count && vocabSlots[index].fileName.Length > 0;
        }

        public void VocabularyNeedsReload(int index, ref bool needsReload)
        {
            needsReload = index >= 0 && index < vocabSlots.Count && vocabSlots[index].needsReload;
        }

        /// <summary>Reads the slot's file; a slot without a file gets an empty vocabulary.</summary>
        public bool LoadVocabulary(int index, out string errMsg)
        {
            LibrarySlot<VocabData> s;
            if (!Slot(vocabSlots, index, out s, out errMsg))
                return false;
            if (s.data != null)
                return true;
            if (s.fileName.Length == 0)
                s.data = new VocabData();
            else if (!File.Exists(s.fileName))
                return Fail("Vocabulary file '" + s.fileName + "' not found", out errMsg);
            else
                s.data = ReadVocab(s.fileName);
            s.needsReload = false;
            return true;
        }

        public void UnloadVocabulary(int index)
        {
            if (index >= 0 && index < vocabSlots.Count)
                vocabSlots[index].data = null;
        }

        public void CloseVocabulary(int index)
        {
            if (index >= 0 && index < vocabSlots.Count)
                vocabSlots[index] = new LibrarySlot<VocabData>();
        }

        public bool ResetVocabularyLibraryInfo(int index, string desc, string longDesc, out string errMsg)
        {
            LibrarySlot<VocabData> s;
            if (!Slot(vocabSlots, index, out s, out errMsg))
                return false;
            s.data = new VocabData { desc = desc ?? "", longDesc = longDesc ?? "" };
            return true;
        }

        public bool EditNewVocabulary(int index, string path, string fileName, string desc, string longDesc, out string errMsg)
        {
            LibrarySlot<VocabData> s;
            if (!Slot(vocabSlots, index, out s, out errMsg))
                return false;
            if (String.IsNullOrEmpty(fileName))
                return Fail("No vocabulary file name", out errMsg);
            s.fileName = Path.IsPathRooted(fileName) ? fileName : Join(path, fileName);
            if (s.data == null)
                s.data = new VocabData();
            s.data.desc = desc ?? "";
            s.data.longDesc = longDesc ?? "";
            return true;
        }

        private bool Vocab(int index, out VocabData data, out string errMsg)
        {
            data = null;
            LibrarySlot<VocabData> s;
            if (!Slot(vocabSlots, index, out s, out errMsg))
                return false;
            if (s.data == null)
                return Fail("Vocabulary " + index + " is not loaded", out errMsg);
            data = s.data;
            return true;
        }

        public bool GetNumVocabularyCategories(int index, out uint count, out string errMsg)
        {
            VocabData v;
            count = 0;
            if (!Vocab(index, out v, out errMsg))
                return false;
            count = (uint)v.categories.Count;
            return true;
        }

        public bool GetVocabularyCategory(int index, uint i, ref string abbrev, ref string desc, ref string errMsg)
        {
            VocabData v;
            if (!Vocab(index, out v, out errMsg))
                return false;
            if (i >= v.categories.Count)
                return Fail("Vocabulary category " + i + " out of range", out errMsg);
            abbrev = v.categories[(int)i].Key;
            desc = v.categories[(int)i].Value;
            return true;
        }

        public bool GetNumVocabularyWords(int index, ref uint count, ref string errMsg)
        {
            VocabData v;
            if (!Vocab(index, out v, out errMsg))
                return false;
            count = (uint)v.words.Count;
            return true;
        }

        public bool GetVocabularyWord(int index, uint i, ref string word, ref uint categoryCount, ref string errMsg)
        {
            VocabData v;
            if (!Vocab(index, out v, out errMsg))
                return false;
            if (i >= v.words.Count)
                return Fail("Vocabulary word " + i + " out of range", out errMsg);
            word = v.words[(int)i].word;
            categoryCount = (uint)v.words[(int)i].categories.Count;
            return true;
        }

        public bool GetVocabularyWordCategory(int index, uint i, uint j, ref string abbrev, ref int likelihood, ref string errMsg)
        {
            VocabData v;
            if (!Vocab(index, out v, out errMsg))
                return false;
            if (i >= v.words.Count || j >= v.words[(int)i].categories.Count)
                return Fail("Vocabulary word category out of range", out errMsg);
            abbrev = v.words[(int)i].categories[(int)j].Key;
            likelihood = v.words[(int)i].categories[(int)j].Value;
            return true;
        }

        public bool SetVocabularyNumCategories(int index, uint count, ref string errMsg)
        {
            VocabData v;
            if (!Vocab(index, out v, out errMsg))
                return false;
            Resize(v.categories, (int)count, () => new KeyValuePair<string, string>("", ""));
            return true;
        }

        public bool SetVocabularyCategory(int index, uint i, string abbrev, string desc, ref string errMsg)
        {
            VocabData v;
            if (!Vocab(index, out v, out errMsg))
                return false;
            if (i >= v.categories.Count)
                return Fail("Vocabulary category " + i + " out of range", out errMsg);
            v.categories[(int)i] = new KeyValuePair<string, string>(abbrev, desc);
            return true;
        }

        /// <summary>Checks the categories are set and distinct before words are written.</summary>
        public bool PrepareVocabulary(int index, ref string errMsg)
        {
            VocabData v;
            if (!Vocab(index, out v, out errMsg))
                return false;
            if (v.categories.Any(c => String.IsNullOrEmpty(c.Key)))
                return Fail("A vocabulary category has no abbreviation", out errMsg);
            if (v.categories.Select(c => c.Key).Distinct().Count() != v.categories.Count)
                return Fail("Vocabulary categories repeat", out errMsg);
            return true;
        }

        public bool SetVocabularyNumWords(int index, uint count, ref string errMsg)
        {
            VocabData v;
            if (!Vocab(index, out v, out errMsg))
                return false;
            Resize(v.words, (int)count, () => new VocabWordData { word = "" });
            return true;
        }

        public bool SetVocabularyWord(int index, uint i, string word, int categoryCount, ref string errMsg)
        {
            VocabData v;
            if (!Vocab(index, out v, out errMsg))
                return false;
            if (i >= v.words.Count)
                return Fail("Vocabulary word " + i + " out of range", out errMsg);
            var w = new VocabWordData { word = word };
            for (int k = 0; k < categoryCount; k++)
                w.categories.Add(new KeyValuePair<string, int>("", 0));
            v.words[(int)i] = w;
            return true;
        }

        public bool SetVocabularyWordCategory(int index, uint i, uint j, string abbrev, int likelihood, ref string errMsg)
        {
            VocabData v;
            if (!Vocab(index, out v, out errMsg))
                return false;
            if (i >= v.words.Count || j >= v.words[(int)i].categories.Count)
                return Fail("Vocabulary word category out of range", out errMsg);
            if (!v.categories.Any(c => c.Key == abbrev))
                return Fail("Category '" + abbrev + "' is not defined in the vocabulary", out errMsg);
            v.words[(int)i].categories[(int)j] = new KeyValuePair<string, int>(abbrev, likelihood);
            return true;
        }

        public bool SaveVocabulary(int index, ref string errMsg)
        {
            LibrarySlot<VocabData> s;
            if (!Slot(vocabSlots, index, out s, out errMsg))
                return false;
            if (s.data == null || s.fileName.Length == 0)
                return Fail("Vocabulary " + index + " has no file", out errMsg);
            try
            {
                List<string[]> recs = QkbText.LibraryHeader(s.fileName, s.data.desc, s.data.longDesc, GetCurrentLocale(), true);
                recs.AddRange(s.data.categories.Select(c => new[] { "CAT", c.Key, c.Value }));
                foreach (VocabWordData w in s.data.words)
                    recs.Add(new[] { "WORD", w.word }.Concat(w.categories.SelectMany(c => new[] { c.Key, c.Value.ToString() })).ToArray());
                QkbText.Write(s.fileName, recs);
            }
            catch (Exception ex)
            {
                return Fail(ex.Message, out errMsg);
            }
            // Other slots holding the same file read it again.
            foreach (LibrarySlot<VocabData> other in vocabSlots)
                if (other != s && String.Equals(other.fileName, s.fileName, StringComparison.OrdinalIgnoreCase))
                    other.needsReload = true;
            return true;
        }

        internal static VocabData ReadVocab(string path)
        {
            var v = new VocabData();
            foreach (string[] r in QkbText.Read(path))
            {
                switch (r[0])
                {
                    case "name": v.desc = r[1].Trim(); break;
                    case "description": v.longDesc = r[1].Trim(); break;
                    case "CAT": v.categories.Add(new KeyValuePair<string, string>(r[1], r[2])); break;
                    case "WORD":
                        var w = new VocabWordData { word = r[1] };
                        for (int k = 2; k + 1 < r.Length; k += 2)
                            w.categories.Add(new KeyValuePair<string, int>(r[k], int.Parse(r[k + 1])));
                        v.words.Add(w);
                        break;
                }
            }
            return v;
        }

        internal override IEnumerable<VocabData> VocabsForParse()
        {
            if (vocabSlots.Count == 0)
                return base.VocabsForParse();
            return vocabSlots.Select(s => s.data ?? (File.Exists(s.fileName) ? ReadVocab(s.fileName) : null)).Where(d => d != null).ToList();
        }

        private static void Resize<T>(List<T> list, int count, Func<T> make)
        {
            while (list.Count > count)
                list.RemoveAt(list.Count - 1);
            while (list.Count < count)
                list.Add(make());
        }

        #endregion

        #region regexlibs

        public bool SetRegexlibLibraryInfo(int index, string fileName, out string errMsg) { return SetSlot(regexSlots, index, fileName, out errMsg); }
        public bool DeleteRegexlibLibraryInfo(int index, out string errMsg) { return Delete(regexSlots, index, out errMsg); }
        public bool MoveUpRegexlibLibraryInfo(int index, out string errMsg) { return Move(regexSlots, index, -1, out errMsg); }
        public bool MoveDownRegexlibLibraryInfo(int index, out string errMsg) { return Move(regexSlots, index, 1, out errMsg); }

        public void RegexlibIsDirty(int index, ref bool dirty)
        {
            dirty = index >= 0 && index < regexSlots.Count && regexSlots[index].dirty;
        }

        public void RegexlibHasFilename(int index, ref bool hasFileName)
        {
            hasFileName = index >= 0 && index < regexSlots.Count && regexSlots[index].fileName.Length > 0;
        }

        public bool LoadRegexlib(int index, out string errMsg)
        {
            LibrarySlot<RegexlibData> s;
            if (!Slot(regexSlots, index, out s, out errMsg))
                return false;
            if (s.data != null)
                return true;
            if (s.fileName.Length == 0)
                s.data = new RegexlibData();
            else if (!File.Exists(s.fileName))
                return Fail("Regexlib file '" + s.fileName + "' not found", out errMsg);
            else
                s.data = ReadRegexlib(s.fileName);
            return true;
        }

        public void CloseRegexlib(int index)
        {
            if (index >= 0 && index < regexSlots.Count)
                regexSlots[index] = new LibrarySlot<RegexlibData>();
        }

        public bool EditNewRegexlib(int index, string path, string fileName, string desc, string longDesc, out string errMsg)
        {
            LibrarySlot<RegexlibData> s;
            if (!Slot(regexSlots, index, out s, out errMsg))
                return false;
            if (String.IsNullOrEmpty(fileName))
                return Fail("No regexlib file name", out errMsg);
            s.fileName = Path.IsPathRooted(fileName) ? fileName : Join(path, fileName);
            if (s.data == null)
                s.data = new RegexlibData();
            s.data.desc = desc ?? "";
            s.data.longDesc = longDesc ?? "";
            s.dirty = true;
            return true;
        }

        private bool Regexlib(int index, out RegexlibData data, out string errMsg)
        {
            data = null;
            LibrarySlot<RegexlibData> s;
            if (!Slot(regexSlots, index, out s, out errMsg))
                return false;
            if (s.data == null)
                return Fail("Regexlib " + index + " is not loaded", out errMsg);
            data = s.data;
            return true;
        }

        public bool GetRegexlibRuleCount(int index, out uint count, out string errMsg)
        {
            RegexlibData d;
            count = 0;
            if (!Regexlib(index, out d, out errMsg))
                return false;
            count = (uint)d.rules.Count;
            return true;
        }

        public bool GetRegexlibRuleInfo(int index, uint i, ref string regex, ref string substitution, ref string notes, ref string errMsg)
        {
            RegexlibData d;
            if (!Regexlib(index, out d, out errMsg))
                return false;
            if (i >= d.rules.Count)
                return Fail("Regexlib expression " + i + " out of range", out errMsg);
            regex = d.rules[(int)i].regex;
            substitution = d.rules[(int)i].substitution;
            notes = d.rules[(int)i].notes;
            return true;
        }

        public bool SetRegexlibRuleCount(int index, uint count, out string errMsg)
        {
            RegexlibData d;
            if (!Regexlib(index, out d, out errMsg))
                return false;
            Resize(d.rules, (int)count, () => new RegexRuleData { regex = "", substitution = "", notes = "" });
            regexSlots[index].dirty = true;
            return true;
        }

        public bool SetRegexlibRuleInfo(int index, uint i, string regex, string substitution, string notes, ref string errMsg)
        {
            RegexlibData d;
            if (!Regexlib(index, out d, out errMsg))
                return false;
            if (i >= d.rules.Count)
                return Fail("Regexlib expression " + i + " out of range", out errMsg);
            d.rules[(int)i] = new RegexRuleData { regex = regex, substitution = substitution, notes = notes };
            regexSlots[index].dirty = true;
            return true;
        }

        public bool SaveRegexlib(int index, ref string errMsg)
        {
            LibrarySlot<RegexlibData> s;
            if (!Slot(regexSlots, index, out s, out errMsg))
                return false;
            if (s.data == null || s.fileName.Length == 0)
                return Fail("Regexlib " + index + " has no file", out errMsg);
            try
            {
                List<string[]> recs = QkbText.LibraryHeader(s.fileName, s.data.desc, s.data.longDesc, GetCurrentLocale(), true);
                recs.AddRange(s.data.rules.Select(r => new[] { "EXPR", r.regex, r.substitution, r.notes }));
                QkbText.Write(s.fileName, recs);
            }
            catch (Exception ex)
            {
                return Fail(ex.Message, out errMsg);
            }
            s.dirty = false;
            return true;
        }

        internal static RegexlibData ReadRegexlib(string path)
        {
            var d = new RegexlibData();
            foreach (string[] r in QkbText.Read(path))
            {
                if (r[0] == "name") d.desc = r[1].Trim();
                else if (r[0] == "description") d.longDesc = r[1].Trim();
                else if (r[0] == "EXPR") d.rules.Add(new RegexRuleData { regex = r[1], substitution = r[2], notes = r[3] });
            }
            return d;
        }

        internal override IEnumerable<RegexlibData> RegexlibsForParse()
        {
            if (regexSlots.Count == 0)
                return base.RegexlibsForParse();
            return regexSlots.Select(s => s.data ?? (File.Exists(s.fileName) ? ReadRegexlib(s.fileName) : null)).Where(d => d != null).ToList();
        }

        #endregion
    }
}
