// Stand-in for the native definition engine wrapper: OutputEntitySolutionStruct, an identified entity and its score.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputEntitySolutionStruct
    {
        public string Entity = string.Empty;
        public uint Score;
        public List<OutputPatternSolutionStruct> Patterns = new List<OutputPatternSolutionStruct>();
    }
}
