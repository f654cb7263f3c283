/*
 * Presentation model for a regex standardization group library node. It keeps the base property
 * items and, for standardization definitions only, sets the node's name and title to the
 * standardization label.
 */
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class GroupLibRegexStandardizationPM : GroupNodePMBase<GroupLibRegexStandardization>
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupLibRegexStandardizationPM"/> class.
        /// </summary>
        /// <param name="container"></param>
        public GroupLibRegexStandardizationPM(IUnityContainer container)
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
            // Base items are built first. Other definition types keep the name and title they
            // already have.
            base.InitPropertyItems();
            if (Definition.DefType == QKBDefinitionTypes.Standardization)
            {
                this.Name = this.Title = Resources.DefinitionNodeNameStandardizationRegexLibraries;
            }
        }
        #endregion
    }
}
