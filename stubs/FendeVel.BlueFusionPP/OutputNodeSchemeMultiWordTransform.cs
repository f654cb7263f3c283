// Stand-in for the native definition engine wrapper: OutputNodeSchemeMultiWordTransform, the phrases scheme extraction
// took from the input. A scheme is read from the open QKB's "scheme" folder as the program keeps it: UTF-8, the
// "#key<TAB>value" settings lines, then one "data<TAB>standard" line per entry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeSchemeMultiWordTransform : Output
    {
        private readonly List<OutputSchemeWordTransform> result = new List<OutputSchemeWordTransform>();

        /// <summary>The node (or each node of the group in turn) takes into its token every longest run of words not yet
        /// taken that its scheme lists as data; the words no node took follow, with no token.</summary>
        protected override void Build()
        {
            var words = Words;
            var taken = new bool[words.Count];
            var group = node as Group;
            foreach (var x in group != null ? group.GetNodes().OfType<DefNodeLibSchemeExtraction>() : new[] { (DefNodeLibSchemeExtraction)node })
            {
                var data = SchemeData(x.GetLibrary(), x.GetCaseSensFlag());
                for (int i = 0; i < words.Count; i++)
                {
                    for (int j = words.Count - 1; j >= i; j--)
                    {
                        string phrase = string.Join(" ", words.GetRange(i, j - i + 1));
                        if (Array.IndexOf(taken, true, i, j - i + 1) >= 0 || !data.Contains(phrase)) continue;
                        result.Add(new OutputSchemeWordTransform { Input = input, Word = phrase, Scheme = x.GetLibrary(), Token = x.GetToken(), StartIndex = (uint)i, EndIndex = (uint)j, TokenChanged = true });
                        for (int k = i; k <= j; k++) taken[k] = true;
                        i = j;
                        break;
                    }
                }
            }
            for (int i = 0; i < words.Count; i++) if (!taken[i]) result.Add(new OutputSchemeWordTransform { Input = input, Word = words[i], StartIndex = (uint)i, EndIndex = (uint)i });
        }

        /// <summary>The data of a scheme's entries, compared with or without case.</summary>
        private static HashSet<string> SchemeData(string library, bool caseSensitive)
        {
            string qkb = Qkb.InstanceExists() ? Qkb.Instance().Path : null;
            if (qkb == null) throw new BFExceptionSingle("No QKB is open.");
            string file = Path.IsPathRooted(library) ? library : Path.Combine(Path.Combine(qkb, "scheme"), library);
            if (!File.Exists(file)) throw new BFExceptionSingle(string.Format("The scheme '{0}' is not in the QKB '{1}'.", library, qkb));
            var data = new HashSet<string>(caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
            bool inSettings = true;
            foreach (var line in File.ReadAllLines(file, Encoding.UTF8))
            {
                if (inSettings && line.StartsWith("#")) continue;
                inSettings = false;
                if (line.Length > 0) data.Add(line.Split('\t')[0]);
            }
            return data;
        }

        public List<OutputSchemeWordTransform> Result() { return result; }
        public bool Changed() { return result.Exists(r => r.TokenChanged); }
    }
}
