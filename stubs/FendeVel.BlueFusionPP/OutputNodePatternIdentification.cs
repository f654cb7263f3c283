// Stand-in for the native definition engine wrapper: OutputNodePatternIdentification, the entities the input was identified as.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodePatternIdentification : Output
    {
        public bool DidNotRun() { return input.Length == 0; }
        public bool Abandoned() { return false; }
        public IList<OutputEntitySolutionStruct> Result() { return new List<OutputEntitySolutionStruct>(); }
        public bool Changed() { return Result().Count > 0; }
    }
}
