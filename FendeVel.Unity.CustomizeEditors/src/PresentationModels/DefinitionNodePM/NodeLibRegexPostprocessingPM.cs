namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;

    /// <summary>
    /// view model of NodeLibRegexPostprocessingPM
    /// </summary>
    public class NodeLibRegexPostprocessingPM : AbstractNodeLibRegexPM<BlueFusionPP.DefNodeLibRegexPostprocessing>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeLibRegexPostprocessingPM"/> class.
        /// </summary>
        public NodeLibRegexPostprocessingPM(IUnityContainer container) : base(container)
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
            if (Definition.DefType == Unity.QualityKnowledgeBases.Objects.QKBDefinitionTypes.QKBCustomReference)
            {
                // Only custom reference definitions get this name and title.
                Name = Title = Properties.Resources.DefinitionNodeNameLibRegexPostprocessing;
            }
        }

        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }
        protected override void SetLibrary(string shortName)
        {
            node.SetLibrary(shortName);
        }
    }
}
