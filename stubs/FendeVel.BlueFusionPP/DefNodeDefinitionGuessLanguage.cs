// Stand-in for the native definition engine wrapper: DefNodeDefinitionGuessLanguage, the header node of a language guess definition.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeDefinitionGuessLanguage : DefNode
    {
        public bool GetSurface() { return Read("Surface", false); }
        public void SetSurface(bool surface) { Keep("Surface", surface); }
    }
}
