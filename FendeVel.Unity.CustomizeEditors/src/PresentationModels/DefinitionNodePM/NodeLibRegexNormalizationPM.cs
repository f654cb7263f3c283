/*
 * Keeps only the base library items for a normalization regex node, and passes library reads and
 * writes straight to the node. For custom reference and custom match definitions it also replaces
 * the node's display name.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;
    
    /// <summary>
    /// View model of NodeLibRegexNormalizationPM
    /// </summary>
    public class NodeLibRegexNormalizationPM : AbstractNodeLibRegexPM<BlueFusionPP.DefNodeLibRegexNormalization>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeLibRegexNormalizationPM"/> class.
        /// </summary>
        public NodeLibRegexNormalizationPM(IUnityContainer container) : base(container)
        {  
        }

        /// <summary>
        /// Generates default propertyItems.
        /// </summary>
        /// 
        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();

            // Init label.
            if (Definition.DefType == Unity.QualityKnowledgeBases.Objects.QKBDefinitionTypes.QKBCustomReference
                || Definition.DefType == Unity.QualityKnowledgeBases.Objects.QKBDefinitionTypes.QKBCustomMatch)
            {
                // Name and Title both take the same text. Only these two definition types are
                // renamed; the others keep the names set by the base.
                Name = Title = Properties.Resources.DefinitionNodeNameLibRegexNormalization;
            }
        }

        #region override methods
        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }
        /// <summary>
        /// Library writes go to the node directly, with no check here.
        /// </summary>
        protected override void SetLibrary(string shortName)
        {
            node.SetLibrary(shortName);
        }
        #endregion
    }
}
