// Stand-in for the native definition engine wrapper: DefNodeLibRegexPreprocessing, a regex preprocessing node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibRegexPreprocessing : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
    }
}
