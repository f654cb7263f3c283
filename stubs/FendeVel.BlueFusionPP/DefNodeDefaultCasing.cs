// Stand-in for the native definition engine wrapper: DefNodeDefaultCasing, the default casing node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeDefaultCasing : DefNode
    {
        public CaseType GetOutputCase() { return Read("OutputCase", CaseType.None); }
        public void SetOutputCase(CaseType caseType) { Keep("OutputCase", caseType); }
        public bool GetUnicode() { return Read("Unicode", false); }
        public void SetUnicode(bool unicode) { Keep("Unicode", unicode); }
    }
}
