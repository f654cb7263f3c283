namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;

    /// <summary>
    /// View model of NodeLibRegexTransformPM.
    /// </summary>
    public class NodeLibRegexTransformPM : AbstractNodeLibRegexPM<BlueFusionPP.DefNodeLibRegexTransform>
    {
        /// <summary>
        /// The sensitivity range.
        /// </summary>
        private PropertyItemControls.PropertyItems.PropertySensitivityRangeItem propertySensitivityRangeItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeLibRegexTransformPM"/> class.
        /// </summary>
        public NodeLibRegexTransformPM(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// Inits the property items.
        /// </summary>
        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();

            // Low and high are read directly, with no defaults; the item takes the maximum before
            // the minimum.
            var minSensitivity = node.GetLow();
            var maxSensitivity = node.GetHigh();
            this.propertySensitivityRangeItem = new PropertyItemControls.PropertyItems.PropertySensitivityRangeItem(null, maxSensitivity, minSensitivity);
            AddSeparator();
            AddPropertyItemWithHandler(propertySensitivityRangeItem, UpdateSensitivityRange, "MaxValue", "MinValue");

            // Only custom match definitions get this name and title.
            if (Definition.DefType == Unity.QualityKnowledgeBases.Objects.QKBDefinitionTypes.QKBCustomMatch)
            {
                Name = Title = Properties.Resources.DefinitionNodeNameLibRegexTransform;
            }
        }

        /// <summary>
        /// Updates the library.
        /// </summary>
        protected override void UpdateLibrary()
        {
            // A library change saves without validation, unlike the range handler below.
            SaveAll();
        }
        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }

        /// <summary>
        /// Saves the changes.
        /// </summary>
        private void SaveAll()
        {
            var vaultShortName = this.propertyVaultItem.SelectedShortName;
            var minSensitivity = this.propertySensitivityRangeItem.MinValue;
            var maxSensitivity = this.propertySensitivityRangeItem.MaxValue;
            this.node.Set(vaultShortName, minSensitivity, maxSensitivity);
        }

        /// <summary>
        /// Event handler when sensitivity range changed.
        /// </summary>
        private void UpdateSensitivityRange()
        {
            if (ValidateChanges())
            {
                this.SaveAll();
            }
        }
    }
}
