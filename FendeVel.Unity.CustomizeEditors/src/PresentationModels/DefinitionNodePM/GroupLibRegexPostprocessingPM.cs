/*
 * Presentation model for a regex postprocessing group library node. It keeps the base property
 * items and, for standardization definitions only, sets the node's name and title to the
 * post-scheme label.
 */
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class GroupLibRegexPostprocessingPM : GroupNodePMBase<GroupLibRegexPostprocessing>
    {
     
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupLibRegexPostprocessingPM"/> class.
        /// </summary>
        /// <param name="container"></param>
        public GroupLibRegexPostprocessingPM(IUnityContainer container)
            : base(container)
        {
        }
        #endregion

        #region Overrided Methods
        /// <summary>
        /// Initializes the property items.
        /// </summary>
        protected override void InitPropertyItems()
        {
            // Base items are built first, and the rename happens afterwards. It assigns the same
            // resource text to both Name and Title.
            base.InitPropertyItems();
            if (Definition.DefType == QKBDefinitionTypes.Standardization)
            {
                this.Name = this.Title = Resources.DefinitionNodeNamePostSchemeRegexLibraries;
            }
        }
        #endregion
    }
}
