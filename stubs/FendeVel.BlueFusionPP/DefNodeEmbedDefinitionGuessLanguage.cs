// Stand-in for the native definition engine wrapper: DefNodeEmbedDefinitionGuessLanguage, a node that runs an embedded language guess definition.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeEmbedDefinitionGuessLanguage : DefNode
    {
        public bool GetCanBeEmpty() { return Read("CanBeEmpty", true); }
        public System.Collections.Specialized.StringCollection AllDefinitions() { return Vault.Instance().DefinitionNames(); }
        public string GetEmbeddedDefinition() { return Read("Embedded", string.Empty); }
        public void SetEmbeddedDefinition(string definition) { Keep("Embedded", definition); }
    }
}
