/*
 * Edits a default-casing node through a case-type drop-down and a Unicode check box. Both start
 * from the node's values, and each change is written back at once.
 */
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeDefaultCasingPM : NodePMBase<DefNodeDefaultCasing>
    {
        #region Declarations
        
        private IPropertyBooleanItem propertyIsUnicodeItem;
        
        private IPropertyCaseTypeListSelectionItem propertyCaseTypeItem;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeDefaultCasingPM"/> class.
        /// </summary>
        /// <param name="container"></param>
        public NodeDefaultCasingPM(IUnityContainer container)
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
            // The factory receives the node's output case as an integer. The item's
            // SelectedIndexInBF, not its SelectedIndex, is what UpdateCaseType converts back to
            // CaseType.
            propertyCaseTypeItem = PropertyItemFactory.CreateCaseTypePropertyItemWithCustom((int)node.GetOutputCase(),
            Resources.DefinitionNodeEmbedDefinitionCaseCastTypeLabel);
            propertyIsUnicodeItem = new PropertyBooleanItem(Resources.DefinitionNodeDefaultCasingIsUnicodeLabel,
                node.GetUnicode());

            AddPropertyItemWithHandler(propertyCaseTypeItem, UpdateCaseType, "SelectedIndex");
            AddPropertyItemWithHandler(propertyIsUnicodeItem, UpdateIsUnicode, "Value");
        }

        private void UpdateCaseType()
        {
            node.SetOutputCase((CaseType)propertyCaseTypeItem.SelectedIndexInBF);
        }

        private void UpdateIsUnicode()
        {
            // Written on every change, with no comparison against the node's current flag.
            node.SetUnicode(propertyIsUnicodeItem.Value);
        }
        #endregion
    }
}
