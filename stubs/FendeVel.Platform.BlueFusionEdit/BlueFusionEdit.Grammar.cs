// Stand-in for the native engine's editing wrapper BlueFusionEdit: grammar editing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FendeVel.Platform
{
    public partial class BlueFusionEdit
    {
        private string grammarDesc = "", grammarLongDesc = "";

        public bool NewGrammar(out string errMsg)
        {
            errMsg = "";
            grammar = new GrammarData { desc = grammarDesc, longDesc = grammarLongDesc };
            return true;
        }

        public bool EditNewGrammar(string path, string fileName, out string errMsg)
        {
            errMsg = "";
            if (String.IsNullOrEmpty(fileName))
                return Fail("No grammar file name", out errMsg);
            grammarFile = Join(path, fileName);
            return true;
        }

        public bool EditGrammar(string fileName, out string errMsg)
        {
            errMsg = "";
            if (!File.Exists(fileName))
                return Fail("Grammar file '" + fileName + "' not found", out errMsg);
            try
            {
                grammar = ReadGrammar(fileName);
            }
            catch (Exception ex)
            {
                return Fail("Grammar file '" + fileName + "' can't be read: " + ex.Message, out errMsg);
            }
            grammarFile = fileName;
            grammarDesc = grammar.desc;
            grammarLongDesc = grammar.longDesc;
            return true;
        }

        public void UnloadGrammar() { grammar = null; }
        public void CloseGrammar() { grammar = null; grammarFile = ""; grammarDesc = grammarLongDesc = ""; }
        public void UpdateGrammarLocaleInfo() { if (grammar != null) grammar.locale = GetCurrentLocale(); }

        public bool SetGrammarLocaleInfo(ref string errMsg)
        {
            if (grammar == null)
                return Fail("No grammar is open", out errMsg);
            grammar.locale = GetCurrentLocale();
            return true;
        }

        public void SetGrammarVaultInfo(string desc, string longDesc)
        {
            grammarDesc = desc ?? "";
            grammarLongDesc = longDesc ?? "";
            if (grammar != null)
            {
                grammar.desc = grammarDesc;
                grammar.longDesc = grammarLongDesc;
            }
        }

        public bool SaveGrammar(ref string errMsg)
        {
            if (grammar == null || grammarFile.Length == 0)
                return Fail("No grammar file is open", out errMsg);
            try
            {
                List<string[]> recs = QkbText.LibraryHeader(grammarFile, grammar.desc, grammar.longDesc, grammar.locale);
                foreach (GrammarCategoryData c in grammar.categories)
                {
                    recs.Add(new[] { "CAT", c.abbrev, c.desc });
                    foreach (GrammarRuleData r in c.rules)
                        recs.Add(new[] { "RULE", c.abbrev, r.priority.ToString() }.Concat(r.categories).ToArray());
                }
                QkbText.Write(grammarFile, recs);
            }
            catch (Exception ex)
            {
                return Fail(ex.Message, out errMsg);
            }
            lastGrammarFile = grammarFile;
            return true;
        }

        private string lastGrammarFile = "";

        internal static GrammarData ReadGrammar(string path)
        {
            var g = new GrammarData();
            foreach (string[] r in QkbText.Read(path))
            {
                switch (r[0])
                {
                    case "name": g.desc = r[1].Trim(); break;
                    case "description": g.longDesc = r[1].Trim(); break;
                    case "locale": g.locale = r[1].Trim(); break;
                    case "CAT": g.categories.Add(new GrammarCategoryData { abbrev = r[1], desc = r[2] }); break;
                    case "RULE":
                        var rule = new GrammarRuleData { priority = int.Parse(r[2]) };
                        rule.categories.AddRange(r.Skip(3));
                        g.categories.First(c => c.abbrev == r[1]).rules.Add(rule);
                        break;
                }
            }
            return g;
        }

        private bool GrammarCategory(uint index, out GrammarCategoryData cat, out string errMsg)
        {
            errMsg = "";
            cat = null;
            if (grammar == null)
                return Fail("No grammar is open", out errMsg);
            if (index >= grammar.categories.Count)
                return Fail("Grammar category " + index + " out of range", out errMsg);
            cat = grammar.categories[(int)index];
            return true;
        }

        public bool GetGrammarCategoryCount(ref uint count, ref string errMsg)
        {
            if (grammar == null)
                return Fail("No grammar is open", out errMsg);
            count = (uint)grammar.categories.Count;
            return true;
        }

        public bool GetGrammarCategoryInfo(uint index, ref string abbrev, ref string desc, ref uint ruleCount, ref string errMsg)
        {
            GrammarCategoryData c;
            if (!GrammarCategory(index, out c, out errMsg))
                return false;
            abbrev = c.abbrev;
            desc = c.desc;
            ruleCount = (uint)c.rules.Count;
            return true;
        }

        public bool GetGrammarRuleInfo(uint catIndex, uint ruleIndex, ref int priority, ref uint categoryCount, ref string errMsg)
        {
            GrammarCategoryData c;
            if (!GrammarCategory(catIndex, out c, out errMsg))
                return false;
            if (ruleIndex >= c.rules.Count)
                return Fail("Grammar rule " + ruleIndex + " out of range", out errMsg);
            priority = c.rules[(int)ruleIndex].priority;
            categoryCount = (uint)c.rules[(int)ruleIndex].categories.Count;
            return true;
        }

        public bool GetGrammarRuleCategoryAbbrev(uint catIndex, uint ruleIndex, uint index, ref string abbrev, ref string errMsg)
        {
            GrammarCategoryData c;
            if (!GrammarCategory(catIndex, out c, out errMsg))
                return false;
            if (ruleIndex >= c.rules.Count || index >= c.rules[(int)ruleIndex].categories.Count)
                return Fail("Grammar rule category out of range", out errMsg);
            abbrev = c.rules[(int)ruleIndex].categories[(int)index];
            return true;
        }

        public bool GrammarCategoryAdd(string abbrev, string desc, ref string errMsg)
        {
            if (grammar == null)
                return Fail("No grammar is open", out errMsg);
            if (grammar.categories.Any(c => c.abbrev == abbrev))
                return Fail("Category '" + abbrev + "' already exists", out errMsg);
            grammar.categories.Add(new GrammarCategoryData { abbrev = abbrev, desc = desc });
            return true;
        }

        public bool GrammarRuleAdd(uint catIndex, int priority, ref string errMsg)
        {
            GrammarCategoryData c;
            if (!GrammarCategory(catIndex, out c, out errMsg))
                return false;
            c.rules.Add(new GrammarRuleData { priority = priority });
            return true;
        }

        public bool GrammarRuleCategoryAdd(uint catIndex, uint ruleIndex, string abbrev, ref string errMsg)
        {
            GrammarCategoryData c;
            if (!GrammarCategory(catIndex, out c, out errMsg))
                return false;
            if (ruleIndex >= c.rules.Count)
                return Fail("Grammar rule " + ruleIndex + " out of range", out errMsg);
            c.rules[(int)ruleIndex].categories.Add(abbrev);
            return true;
        }

        internal override GrammarData GrammarForParse()
        {
            if (grammar != null)
                return grammar;
            GrammarData g = base.GrammarForParse();
            if (g == null && File.Exists(lastGrammarFile))
                g = ReadGrammar(lastGrammarFile);
            return g;
        }
    }
}
