// Stand-in for the native definition engine wrapper: DefNodeEmbedDefinitionCase, a node that runs an embedded case definition.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeEmbedDefinitionCase : DefNode
    {
        public bool GetCanBeEmpty() { return Read("CanBeEmpty", true); }
        public CaseType GetOutputCase() { return Read("OutputCase", CaseType.None); }
        public void SetOutputCase(CaseType caseType) { Keep("OutputCase", caseType); }
        public System.Collections.Specialized.StringCollection AllDefinitions(CaseType type) { return Vault.Instance().DefinitionNames(); }
        public string GetDefinition() { return Read("Embedded", string.Empty); }
        public void SetDefinition(string definition) { Keep("Embedded", definition); }
        public override bool GetValid(ref string message) { if (!GetCanBeEmpty() && string.IsNullOrEmpty(GetDefinition())) { message = "No definition is selected."; return false; } return true; }
    }
}
