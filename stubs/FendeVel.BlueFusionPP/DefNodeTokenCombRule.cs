// Stand-in for the native definition engine wrapper: DefNodeTokenCombRule, a token combination rule node.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeTokenCombRule : DefNode
    {
        public AbbrevDescDictionary AllCategories() { return Vault.Instance().CategoriesOf(null); }
        public System.Collections.Specialized.StringCollection AllTokens() { var c = new System.Collections.Specialized.StringCollection(); var d = GetDefinition(); if (d != null) foreach (var t in d.GetDatatype().GetTokens()) c.Add(t.GetName()); return c; }
        public List<Condition> Conditions() { return Read("Conditions", new List<Condition>()); }
        public void Conditions(List<Condition> conditions) { Keep("Conditions", conditions); }
        public IDictionary<string, string> Actions() { return Read<IDictionary<string, string>>("Actions", new Dictionary<string, string>()); }
        public void Actions(IDictionary<string, string> actions) { Keep("Actions", actions); }
        public void GetSensitivities(ref uint low, ref uint high) { low = Read("Low", low); high = Read("High", high); }
        public void SetSensitivities(uint high, uint low) { Keep("High", high); Keep("Low", low); }
        public void GetUsed(ref bool used) { used = Read("Used", true); }
        public void SetUsed(bool used) { Keep("Used", used); }
        public void GetWeight(ref double weight) { weight = Read("Weight", weight); }
        public void SetWeight(double weight) { Keep("Weight", weight); }
    }
}
