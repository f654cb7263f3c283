// Stand-in for the native definition engine wrapper: DefNodeDefinitionMatch, the header node of a match definition.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeDefinitionMatch : DefNode
    {
        public bool GetSurface() { return Read("Surface", false); }
        public void SetSurface(bool surface) { Keep("Surface", surface); }
        public bool GetWeightScoreBySensitivity() { return Read("WeightBySens", false); }
        public void SetWeightScoreBySensitivity(bool weight) { Keep("WeightBySens", weight); }
    }
}
