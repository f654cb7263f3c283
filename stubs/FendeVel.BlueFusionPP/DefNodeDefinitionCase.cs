// Stand-in for the native definition engine wrapper: DefNodeDefinitionCase, the header node of a case definition.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeDefinitionCase : DefNode
    {
        public bool GetSurface() { return Read("Surface", false); }
        public void SetSurface(bool surface) { Keep("Surface", surface); }
    }
}
