/*
 * Edits a regex normalization group library node. For standardization definitions it renames the
 * node. For definition types other than match and standardization it shows one check box bound to
 * the node's remove-empty-words flag, which is written back only when the value differs.
 */
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class GroupLibRegexNormalizationPM : GroupNodePMBase<GroupLibRegexNormalization>
    {
        #region Declarations

        private IPropertyBooleanItem propertyIsRemovedItem;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupLibRegexNormalizationPM"/> class.
        /// </summary>
        /// <param name="container"></param>
        public GroupLibRegexNormalizationPM(IUnityContainer container)
            : base(container)
        {
        }
        #endregion

        #region Initialize

        /// <summary>
        /// Initializes the property items.
        /// </summary>
        protected override void InitPropertyItems()
        {
            // Unlike the postprocessing and standardization regex group models, this override does
            // not call base.InitPropertyItems.
            if (Definition.DefType == QKBDefinitionTypes.Standardization)
            {
                this.Name = this.Title = Resources.DefinitionNodeNamePreSchemeRegexLibraries;
            }

            // For match and standardization types propertyIsRemovedItem stays null.
            // UpdateIsRemoved is registered only together with it, so it never runs in that case.
            if (Definition.DefType != QKBDefinitionTypes.Match &&
                Definition.DefType != QKBDefinitionTypes.Standardization)
            {
                propertyIsRemovedItem = new PropertyBooleanItem(
                    Resources.DefinitionGroupLibRegexNormalizationIsRemoved , node.GetRemoveEmptyWords());
                AddPropertyItemWithHandler(propertyIsRemovedItem, UpdateIsRemoved,
                    "Value");
            }

        }
        #endregion

        #region Private Methods

        private void UpdateIsRemoved()
        {
            if (propertyIsRemovedItem.Value != node.GetRemoveEmptyWords())
            {
                node.SetRemoveEmptyWords(propertyIsRemovedItem.Value);
            }
        }
        #endregion
    }
}
