// Stand-in for the native definition engine wrapper: DefNodeLibRegexNormalization, a regex normalization node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibRegexNormalization : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
    }
}
