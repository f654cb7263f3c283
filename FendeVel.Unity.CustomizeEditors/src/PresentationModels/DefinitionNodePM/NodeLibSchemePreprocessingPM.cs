/*
 * Adds an optional output-case list, a case-sensitive flag and an element/apply-type choice to the
 * base scheme items of a preprocessing node. The output-case item is created and wired only when
 * node.UseOutputCase() is true. Each handler writes its one value straight to the node, with no
 * validation.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;
    /// <summary>
    /// View model of NodePMLibSchemePreprocessing
    /// </summary>
    public class NodeLibSchemePreprocessingPM : AbstractNodeLibSchemePM<BlueFusionPP.DefNodeLibSchemePreprocessing>
    {
        /// <summary>
        /// Is element flag.
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertyApplyTypeItem propertyApplyTypeItem;

        /// <summary>
        /// Is case sensitive flag.
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertyBooleanItem propertyCaseSensItem;

        /// <summary>
        /// Output case type.
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertyCaseTypeListSelectionItem propertyCaseTypeItem;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="NodeLibSchemePreprocessingPM"/> class.
        /// </summary>
        public NodeLibSchemePreprocessingPM(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// Inits the property items.
        /// </summary>
        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();

            // When this is false, propertyCaseTypeItem stays null and UpdateCaseType is never
            // wired, so it cannot run.
            if (node.UseOutputCase())
            {
                // The node's output case enum is passed as an int starting value to the factory's
                // variant with a custom entry.
                propertyCaseTypeItem = PropertyItemControls.PropertyItems.PropertyItemFactory.CreateCaseTypePropertyItemWithCustom(
                    (int) node.GetOutputCase(), Properties.Resources.DefinitionNodeSchemePreprocessingOutputCaseLabel);
                // Added before the other items, so it appears first when present.
                AddPropertyItemWithHandler(propertyCaseTypeItem, UpdateCaseType, "SelectedIndex");
            }

            propertyApplyTypeItem = new PropertyItemControls.PropertyItems.PropertyApplyTypeItem(node.GetElementFlag(),
                Properties.Resources.DefinitionApplyTypePropertyTitleForScheme,
                Properties.Resources.DefinitionApplyTypePropertySubText,
                Properties.Resources.DefinitionApplyTypePropertyFullText);

            this.propertyCaseSensItem =
                PropertyItemControls.PropertyItems.PropertyItemFactory.CreateCaseSensitivePropertyItem(
                    this.node.GetCaseSensFlag());
            // Display order after the optional case list is case flag, then apply type.
            AddPropertyItemWithHandler(propertyCaseSensItem, UpdateCaseSensFlag, "Value");
            AddPropertyItemWithHandler(propertyApplyTypeItem, UpdateIsElement, "IsElement");
        }

        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }
        protected override void SetLibrary(string shortName)
        {
            node.SetLibrary(shortName);
        }
        #region modify flags
        private void UpdateIsElement()
        {
            this.node.SetElementFlag(propertyApplyTypeItem.IsElement);
        }
        private void UpdateCaseSensFlag()
        {
            this.node.SetCaseSensFlag(this.propertyCaseSensItem.Value);
        }
        private void UpdateCaseType()
        {
            // SelectedIndexInBF, not SelectedIndex, is the value cast to CaseType for the node.
            node.SetOutputCase((BlueFusionPP.CaseType)propertyCaseTypeItem.SelectedIndexInBF);
        }

        #endregion
    }
}
