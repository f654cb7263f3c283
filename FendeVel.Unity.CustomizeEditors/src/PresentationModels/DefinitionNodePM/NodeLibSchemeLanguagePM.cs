/*
 * Replaces the base vault file item of a language scheme node with a scheme item that carries the
 * n-gram label and the map vault type name. It also returns the n-gram required text as its vault
 * file error message. Library reads and writes pass straight to the node.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;

    /// <summary>
    /// View model of NodePMLibSchemeLanguage
    /// </summary>
    public class NodeLibSchemeLanguagePM : AbstractNodeLibSchemePM<BlueFusionPP.DefNodeLibSchemeLanguage>
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="NodeLibSchemeLanguagePM"/> class.
        /// </summary>
        public NodeLibSchemeLanguagePM(IUnityContainer container) : base(container)
        {
        }

        protected override PropertyItemControls.PropertyItems.IPropertyVaultFileItem CreateVaultFileItem()
        {
            // The node's current library, from GetLibrary, is passed in so the item starts on it.
            return PropertyItemControls.PropertyItems.PropertyItemFactory.CreatePropertySchemeItem(Properties.Resources.DefinitionNodeNGramLabel
                , GetLibrary(), Properties.Resources.DefinitionEditorValutTypeNameForMap);
        }
        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }
        protected override void SetLibrary(string shortName)
        {
            node.SetLibrary(shortName);
        }
        /// <summary>
        /// Returns the n-gram required text in place of the base class's message.
        /// </summary>
        protected override string VaultFielErrorMsg
        {
            get
            {
                return Properties.Resources.DefinitionNodeRequiredNGramMsg;
            }
        }
    }
}
