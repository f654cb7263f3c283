// Stand-in for the native definition engine wrapper: OutputNodeEntity, the entity scores of the input.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeEntity : Output
    {
        public string GetIdentity() { return string.Empty; }
        public Dictionary<string, uint> GetScores() { return new Dictionary<string, uint>(); }
    }
}
