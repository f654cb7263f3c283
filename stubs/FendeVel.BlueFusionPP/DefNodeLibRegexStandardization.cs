// Stand-in for the native definition engine wrapper: DefNodeLibRegexStandardization, a regex standardization node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibRegexStandardization : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
    }
}
