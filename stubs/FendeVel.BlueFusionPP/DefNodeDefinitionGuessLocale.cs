// Stand-in for the native definition engine wrapper: DefNodeDefinitionGuessLocale, the header node of a locale guess definition.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeDefinitionGuessLocale : DefNode
    {
        public bool GetSurface() { return Read("Surface", false); }
        public void SetSurface(bool surface) { Keep("Surface", surface); }
        public bool GetForceChoice() { return Read("ForceChoice", false); }
        public void SetForceChoice(bool force) { Keep("ForceChoice", force); }
    }
}
