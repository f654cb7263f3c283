// Stand-in for the native definition engine wrapper: DefNodeLibRegexKnownPattern, a regex known-pattern node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibRegexKnownPattern : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
        public bool GetIgnoreFlag() { return Read("Ignore", false); }
        public void SetIgnoreFlag(bool ignore) { Keep("Ignore", ignore); }
    }
}
