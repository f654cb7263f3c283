namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;

    /// <summary>
    /// View model of NodeLibRegexPreprocessingPM
    /// </summary>
    public class NodeLibRegexPreprocessingPM : AbstractNodeLibRegexPM<BlueFusionPP.DefNodeLibRegexPreprocessing>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeLibRegexPreprocessingPM"/> class.
        /// </summary>
        /// 
        public NodeLibRegexPreprocessingPM(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// This type sets up no options of its own; the base's library item is its only setting.
        /// </summary>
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
