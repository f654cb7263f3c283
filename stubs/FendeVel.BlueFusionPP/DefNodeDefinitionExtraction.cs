// Stand-in for the native definition engine wrapper: DefNodeDefinitionExtraction, the header node of an extraction definition.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeDefinitionExtraction : DefNode
    {
        public bool GetSurface() { return Read("Surface", false); }
        public void SetSurface(bool surface) { Keep("Surface", surface); }
        public bool GetMultiToken() { return Read("MultiToken", false); }
        public void SetMultiToken(bool multi) { Keep("MultiToken", multi); }
    }
}
