// Stand-in for the native engine's editing wrapper BlueFusionEdit: data types and parse definitions of the
// current locale, saved to its locale file.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FendeVel.Platform
{
    public partial class BlueFusionEdit
    {
        private bool Current(out ParseDefData pd, out string errMsg)
        {
            errMsg = "";
            pd = currentParseDef;
            if (pd == null)
                return Fail("No parse definition is loaded", out errMsg);
            return true;
        }

        private bool Locale(out LocaleData l, out string errMsg)
        {
            errMsg = "";
            l = locales.Count > 0 ? locales[0] : null;
            if (l == null)
                return Fail("No locale is loaded", out errMsg);
            return true;
        }

        /// <summary>Creates a data type in the current locale and opens it for its example and tokens.</summary>
        public bool NewDataType(string name, out string errMsg)
        {
            LocaleData l;
            dataType = null;
            if (!Locale(out l, out errMsg))
                return false;
            if (String.IsNullOrEmpty(name))
                return Fail("A data type needs a name", out errMsg);
            // A data type of that name is defined afresh (its example and tokens are set again).
            dataType = l.dataTypes.FirstOrDefault(d => String.Equals(d.name, name, StringComparison.OrdinalIgnoreCase));
            if (dataType != null)
            {
                dataType.example = "";
                dataType.tokens.Clear();
                return true;
            }
            uint index = l.dataTypes.Count == 0 ? 0 : l.dataTypes.Max(d => d.index) + 1;
            dataType = new DataTypeData { name = name, index = index, isNew = true };
            l.dataTypes.Add(dataType);
            return true;
        }

        public bool EditDataType(string name, out string errMsg)
        {
            LocaleData l;
            dataType = null;
            if (!Locale(out l, out errMsg))
                return false;
            dataType = l.dataTypes.FirstOrDefault(d => String.Equals(d.name, name, StringComparison.OrdinalIgnoreCase));
            if (dataType == null)
                return Fail("Data type '" + name + "' not found", out errMsg);
            return true;
        }

        /// <summary>Closes the open data type; one created since the locale was last saved is dropped.</summary>
        public void UnloadDataType()
        {
            if (dataType != null && dataType.isNew && locales.Count > 0)
                locales[0].dataTypes.Remove(dataType);
            dataType = null;
        }

        public bool SetDataTypeExample(string example, ref string errMsg)
        {
            if (dataType == null)
                return Fail("No data type is open", out errMsg);
            dataType.example = example ?? "";
            return true;
        }

        public bool AddDataTypeToken(string token, ref string errMsg)
        {
            if (dataType == null)
                return Fail("No data type is open", out errMsg);
            if (String.IsNullOrEmpty(token) || dataType.tokens.Contains(token))
                return Fail("Invalid or repeated token '" + token + "'", out errMsg);
            dataType.tokens.Add(token);
            return true;
        }

        public bool AddParseDefinition(string name, uint dtIndex, ref string errMsg)
        {
            LocaleData l;
            if (!Locale(out l, out errMsg))
                return false;
            if (!l.dataTypes.Any(d => d.index == dtIndex))
                return Fail("Data type " + dtIndex + " not found", out errMsg);
            ParseDefData existing = l.parseDefs.FirstOrDefault(p => String.Equals(p.name, name, StringComparison.OrdinalIgnoreCase));
            if (existing != null)
                l.parseDefs.Remove(existing);
            currentParseDef = new ParseDefData { name = name, dtIndex = dtIndex, shared = existing != null ? existing.shared : null };
            l.parseDefs.Add(currentParseDef);
            return true;
        }

        public bool RemoveCurrentParseDefinition(out string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg))
                return false;
            foreach (LocaleData l in locales)
                l.parseDefs.Remove(pd);
            currentParseDef = null;
            return true;
        }

        public bool GetParseDefinitionChopTable(ref string fileName, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            fileName = pd.chopTable;
            return true;
        }

        public bool SetParseDefinitionChopTable(string fileName, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            pd.chopTable = fileName ?? "";
            return true;
        }

        public bool GetParseDefinitionGrammar(ref string fileName, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            fileName = pd.grammar;
            return true;
        }

        public bool SetParseDefinitionGrammar(string fileName, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            pd.grammar = fileName ?? "";
            return true;
        }

        public bool GetParseDefinitionSoughtCategory(ref string category, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            category = pd.soughtCategory;
            return true;
        }

        /// <summary>The sought category must be one the grammar defines.</summary>
        public bool SetParseDefinitionSoughtCategory(string category, string grammarFile, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            if (System.IO.File.Exists(grammarFile) && !ReadGrammar(grammarFile).categories.Any(c => c.abbrev == category))
                return Fail("Category '" + category + "' is not in the grammar", out errMsg);
            pd.soughtCategory = category ?? "";
            return true;
        }

        public bool SetParseDefinitionSurfaceFlag(bool surface, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            pd.surface = surface;
            return true;
        }

        public bool SetParseDefinitionValid(ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            pd.valid = pd.chopTable.Length > 0 && pd.grammar.Length > 0 && pd.soughtCategory.Length > 0;
            return true;
        }

        public bool SetParseOwner(string owner, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            pd.owner = owner ?? "";
            return true;
        }

        public bool GetParseDefinitionDefaultCategories(List<DefaultCategoryInfo> list, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            list.Clear();
            list.AddRange(pd.defaultCategories.Select(c => new DefaultCategoryInfo { abbrev = c.abbrev, likelihood = c.likelihood }));
            return true;
        }

        public bool ClearParseDefinitionDefaultCategories(ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            pd.defaultCategories.Clear();
            return true;
        }

        public bool AddParseDefinitionDefaultCategory(string abbrev, int likelihood, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            pd.defaultCategories.Add(new DefaultCategoryInfo { abbrev = abbrev, likelihood = likelihood });
            return true;
        }

        public bool GetParseDefinitionVocabularyCount(ref uint count, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            count = (uint)pd.vocabs.Count;
            return true;
        }

        public bool GetParseDefinitionVocabulary(uint index, bool fullPath, ref string fileName, ref bool stop, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            if (index >= pd.vocabs.Count)
                return Fail("Vocabulary " + index + " out of range", out errMsg);
            fileName = fullPath ? pd.vocabs[(int)index].Key : System.IO.Path.GetFileName(pd.vocabs[(int)index].Key);
            stop = pd.vocabs[(int)index].Value;
            return true;
        }

        public bool RemoveAllParseDefinitionVocabulary(out string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            pd.vocabs.Clear();
            return true;
        }

        /// <summary>Adds the file of vocabulary slot i to the definition.</summary>
        public bool AddParseDefinitionVocabulary(int slot, bool stop, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            LibrarySlot<VocabData> s;
            if (!Slot(vocabSlots, slot, out s, out errMsg))
                return false;
            if (s.fileName.Length == 0)
                return Fail("Vocabulary " + slot + " has not been saved", out errMsg);
            pd.vocabs.Add(new KeyValuePair<string, bool>(s.fileName, stop));
            return true;
        }

        public bool GetParseDefinitionNormalRegexlibCount(ref uint count, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            count = (uint)pd.normalRegexlibs.Count;
            return true;
        }

        public bool GetParseDefinitionNormalRegexlib(uint index, bool fullPath, ref string fileName, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            if (index >= pd.normalRegexlibs.Count)
                return Fail("Regexlib " + index + " out of range", out errMsg);
            fileName = fullPath ? pd.normalRegexlibs[(int)index] : System.IO.Path.GetFileName(pd.normalRegexlibs[(int)index]);
            return true;
        }

        public bool RemoveAllParseDefinitionNormalRegexlib(out string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            pd.normalRegexlibs.Clear();
            return true;
        }

        public bool AddParseDefinitionNormalRegexlib(int slot, ref string errMsg)
        {
            ParseDefData pd;
            if (!Current(out pd, out errMsg)) return false;
            LibrarySlot<RegexlibData> s;
            if (!Slot(regexSlots, slot, out s, out errMsg))
                return false;
            if (s.fileName.Length == 0)
                return Fail("Regexlib " + slot + " has not been saved", out errMsg);
            pd.normalRegexlibs.Add(s.fileName);
            return true;
        }

        private bool TwoDefs(uint oldIndex, uint newIndex, out ParseDefData from, out ParseDefData to, out string errMsg)
        {
            LocaleData l;
            from = to = null;
            if (!Locale(out l, out errMsg))
                return false;
            if (oldIndex >= l.parseDefs.Count || newIndex >= l.parseDefs.Count)
                return Fail("Parse definition index out of range", out errMsg);
            from = l.parseDefs[(int)oldIndex];
            to = l.parseDefs[(int)newIndex];
            return true;
        }

        public bool CopyPreprocRegexlibs(uint oldIndex, uint newIndex, ref string errMsg)
        {
            ParseDefData from, to;
            if (!TwoDefs(oldIndex, newIndex, out from, out to, out errMsg)) return false;
            to.preprocRegexlibs = new List<string>(from.preprocRegexlibs);
            return true;
        }

        /// <summary>Copies the category regexlibs of the categories that the new definition still has.</summary>
        public bool CopyCatRegexlibs(uint oldIndex, uint newIndex, List<string> categories, ref string errMsg)
        {
            ParseDefData from, to;
            if (!TwoDefs(oldIndex, newIndex, out from, out to, out errMsg)) return false;
            to.catRegexlibs = from.catRegexlibs.Where(c => categories.Contains(c.Key)).ToList();
            return true;
        }

        /// <summary>Fails with a null message when the data type's tokens map to categories the new definition lacks.</summary>
        public bool CopyTokenCategoryMappings(uint oldIndex, uint newIndex, List<string> categories, ref string errMsg)
        {
            ParseDefData from, to;
            if (!TwoDefs(oldIndex, newIndex, out from, out to, out errMsg)) return false;
            if (from.dtIndex != to.dtIndex || from.tokenCategoryMappings.Any(m => !categories.Contains(m.Value)))
            {
                errMsg = null;
                return false;
            }
            to.tokenCategoryMappings = new List<KeyValuePair<string, string>>(from.tokenCategoryMappings);
            return true;
        }

        public bool SaveLocale(ref string errMsg)
        {
            LocaleData l;
            if (!Locale(out l, out errMsg))
                return false;
            try
            {
                WriteLocale(l, LocaleFile(l.name));
                foreach (DataTypeData dt in l.dataTypes)
                    dt.isNew = false;
            }
            catch (Exception ex)
            {
                return Fail(ex.Message, out errMsg);
            }
            return true;
        }
    }
}
