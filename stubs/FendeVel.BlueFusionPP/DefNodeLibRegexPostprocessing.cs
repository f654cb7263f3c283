// Stand-in for the native definition engine wrapper: DefNodeLibRegexPostprocessing, a regex postprocessing node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibRegexPostprocessing : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
    }
}
