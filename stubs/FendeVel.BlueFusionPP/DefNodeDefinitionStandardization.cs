// Stand-in for the native definition engine wrapper: DefNodeDefinitionStandardization, the header node of a standardization definition.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeDefinitionStandardization : DefNode
    {
        public bool GetSurface() { return Read("Surface", false); }
        public void SetSurface(bool surface) { Keep("Surface", surface); }
    }
}
