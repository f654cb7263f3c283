/*
 * Keeps only the base library items for a standardization regex node, and passes library reads and
 * writes straight to the node. Only custom reference definitions get the standardization name as
 * both Name and Title.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;

    /// <summary>
    /// View model of NodeLibRegexStandardizationPM
    /// </summary>
    public class NodeLibRegexStandardizationPM : AbstractNodeLibRegexPM<BlueFusionPP.DefNodeLibRegexStandardization>
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="NodeLibRegexStandardizationPM"/> class.
        /// </summary>
        public NodeLibRegexStandardizationPM(IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// Generates default propertyItems.
        /// </summary>
        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();

            // Init label.
            if (Definition.DefType == Unity.QualityKnowledgeBases.Objects.QKBDefinitionTypes.QKBCustomReference)
            {
                // Name and Title are set to the same resource text.
                Name = Title = Properties.Resources.DefinitionNodeNameLibRegexStandardization;
            }
        }

        #region override methods

        /// <summary>
        /// The node holds the library, so no copy is kept here.
        /// </summary>
        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }

        /// <summary>
        /// The short name is passed to the node unchanged.
        /// </summary>
        protected override void SetLibrary(string shortName)
        {
            node.SetLibrary(shortName);
        }
        #endregion
    }
}
