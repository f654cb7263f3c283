// Stand-in for the native definition engine wrapper: DefNodeDefinitionParse, the header node of a parse definition.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeDefinitionParse : DefNode
    {
        public bool GetSurface() { return Read("Surface", false); }
        public void SetSurface(bool surface) { Keep("Surface", surface); }
    }
}
