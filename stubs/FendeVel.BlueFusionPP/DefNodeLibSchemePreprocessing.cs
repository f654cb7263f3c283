// Stand-in for the native definition engine wrapper: DefNodeLibSchemePreprocessing, a scheme preprocessing node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibSchemePreprocessing : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
        public bool GetCaseSensFlag() { return Read("CaseSens", false); }
        public void SetCaseSensFlag(bool flag) { Keep("CaseSens", flag); }
        public bool GetElementFlag() { return Read("Element", false); }
        public void SetElementFlag(bool flag) { Keep("Element", flag); }
        public CaseType GetOutputCase() { return Read("OutputCase", CaseType.None); }
        public void SetOutputCase(CaseType caseType) { Keep("OutputCase", caseType); }
        public bool UseOutputCase() { return true; }
    }
}
