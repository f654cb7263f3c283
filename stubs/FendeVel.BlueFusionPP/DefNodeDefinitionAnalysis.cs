// Stand-in for the native definition engine wrapper: DefNodeDefinitionAnalysis, the header node of a analysis definition.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeDefinitionAnalysis : DefNode
    {
        public bool GetSurface() { return Read("Surface", false); }
        public void SetSurface(bool surface) { Keep("Surface", surface); }
    }
}
