// Stand-in for the native definition engine wrapper: OutputMatchcodeStringPair, the matchcode one rule made.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputMatchcodeStringPair
    {
        public int rule;
        public bool passed, isDuplicate;
        public string unencoded = string.Empty, encoded = string.Empty;
        public double score;
        public List<string> inputs = new List<string>();
        public List<string> tokens = new List<string>();
    }
}
