// Stand-in for the native definition engine wrapper: AbbrevDescDictionary, the categories a library defines.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class AbbrevDescDictionary : System.Collections.Generic.IEnumerable<AbbrevDesc>
    {
        private readonly List<AbbrevDesc> items = new List<AbbrevDesc>();
        public void Add(AbbrevDesc item) { items.Add(item); }
        public int IndexOf(AbbrevDesc item) { return items.IndexOf(item); }
        public AbbrevDesc this[int index] { get { return items[index]; } }
        public int Count { get { return items.Count; } }
        public AbbrevDesc[] GetArray() { return items.ToArray(); }
        public AbbrevDesc GetAbbreviation(string abbreviation) { return items.Find(i => i.Abbreviation == abbreviation); }
        public string GetAbbreviationDescription(string abbreviation) { var a = GetAbbreviation(abbreviation); return a == null ? null : a.Description; }
        public IEnumerator<AbbrevDesc> GetEnumerator() { return items.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
