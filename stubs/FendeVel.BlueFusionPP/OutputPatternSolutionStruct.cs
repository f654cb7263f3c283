// Stand-in for the native definition engine wrapper: OutputPatternSolutionStruct, what one identification pattern matched.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputPatternSolutionStruct
    {
        public int NodeIndexInGroup;
        public string MatchedString = string.Empty, SoughtCat = string.Empty;
        public Likelihood CatLikelihood = Likelihood.UnsetLikelihood;
        public List<OutputSolution> Solutions = new List<OutputSolution>();
    }
}
