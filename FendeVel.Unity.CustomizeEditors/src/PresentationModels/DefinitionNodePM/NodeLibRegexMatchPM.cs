namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;

    /// <summary>
    /// View model of NodeLibRegexMatchPM.
    /// </summary>
    public class NodeLibRegexMatchPM : AbstractNodeLibRegexPM<BlueFusionPP.DefNodeLibRegexMatch>
    {
        /// <summary>
        /// The sensitivity range.
        /// </summary>
        private PropertyItemControls.PropertyItems.PropertySensitivityRangeItem propertySensitivityRangeItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeLibRegexMatchPM"/> class.
        /// </summary>
        public NodeLibRegexMatchPM(IUnityContainer container) : base(container)
        {

        }

        /// <summary>
        /// Inits the property items.
        /// </summary>
        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();

            // These defaults remain if GetSensitivity leaves the ref values untouched.
            var minSensitivity = 50;
            var maxSensitivity = 100;
            this.node.GetSensitivity(ref minSensitivity, ref maxSensitivity);
            // The constructor takes the maximum before the minimum.
            this.propertySensitivityRangeItem = new PropertyItemControls.PropertyItems.PropertySensitivityRangeItem(null, maxSensitivity, minSensitivity);
            AddSeparator();
            // A change to either end of the range triggers the update handler.
            AddPropertyItemWithHandler(propertySensitivityRangeItem, UpdateSensitivityRange, "MaxValue", "MinValue");
        }

        /// <summary>
        /// Updates the library.
        /// </summary>
        protected override void UpdateLibrary()
        {
            // The library is saved only when validation passes, the same rule the range handler
            // follows.
            if (this.ValidateChanges())
            {
                this.SaveAll();
            }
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
            // The library and the range are always written together in one Set call.
            var vaultShortName = this.propertyVaultItem.SelectedShortName;
            var minSensitivity = this.propertySensitivityRangeItem.MinValue;
            var maxSensitivity = this.propertySensitivityRangeItem.MaxValue;
            this.node.Set(vaultShortName, minSensitivity, maxSensitivity);
        }

        /// <summary>
        /// Event handler of sensitivity range changed.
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
