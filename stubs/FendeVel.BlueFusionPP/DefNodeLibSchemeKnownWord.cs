// Stand-in for the native definition engine wrapper: DefNodeLibSchemeKnownWord, a scheme known-word node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibSchemeKnownWord : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
        public bool GetCaseSensFlag() { return Read("CaseSens", false); }
        public void SetCaseSensFlag(bool flag) { Keep("CaseSens", flag); }
    }
}
