// Stand-in for the native definition engine wrapper: DefNodeLibSchemeLanguage, a scheme language node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibSchemeLanguage : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
    }
}
