/*
 * Adds case sensitivity, a disable-phonetics flag, a sensitivity range and an element/apply-type
 * choice to the base scheme items of a match node. Each item starts from the node's stored value.
 * Each change handler writes its value to the node at once, with no validation call. Library reads
 * and writes pass straight to the node.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;

    /// <summary>
    /// View model of NodePMLibSchemeMatch
    /// </summary>
    public class NodeLibSchemeMatchPM : AbstractNodeLibSchemePM<BlueFusionPP.DefNodeLibSchemeMatch>
    {
        /// <summary>
        /// The sensitive range.
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertySensitivityRangeItem propertySensitivityRangeItem;

        /// <summary>
        /// Is to disable phonetics.
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertyBooleanItem propertyIsDisablePhoneticsItem;

        /// <summary>
        /// Is case sensitive flag.
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertyBooleanItem propertyIsCaseSensItem;

        /// <summary>
        /// Is element flag.
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertyApplyTypeItem propertyApplyTypeItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeLibSchemeMatchPM"/> class.
        /// </summary>
        public NodeLibSchemeMatchPM(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// Inits the property items.
        /// </summary>
        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();

            // 50 and 100 are the defaults passed by reference; GetSensitivity may overwrite them,
            // and if it does not, the range shows 50 to 100.
            var minSensitivity = 50;
            var maxSensitivity = 100;
            this.node.GetSensitivity(ref minSensitivity, ref maxSensitivity);
            // The constructor takes the maximum before the minimum, with null as its first
            // argument.
            this.propertySensitivityRangeItem = new PropertyItemControls.PropertyItems.PropertySensitivityRangeItem(null, maxSensitivity, minSensitivity);
            this.propertyIsCaseSensItem = PropertyItemControls.PropertyItems.PropertyItemFactory.CreateCaseSensitivePropertyItem(node.GetCaseSensFlag());
            // Starts from the node's phonetics-off flag.
            this.propertyIsDisablePhoneticsItem = new PropertyItemControls.PropertyItems.PropertyBooleanItem(
                Properties.Resources.DefinitionNodeSchemeMatchDisablePhoneticsLabel
                , this.node.GetPhonetxOffFlag());
            propertyApplyTypeItem = new PropertyItemControls.PropertyItems.PropertyApplyTypeItem(node.GetElementFlag()
                , Properties.Resources.DefinitionApplyTypePropertyTitleForScheme
                , Properties.Resources.DefinitionApplyTypePropertySubText
                , Properties.Resources.DefinitionApplyTypePropertyFullText);
            // The order of Add calls sets display order: case flag, phonetics flag, range, apply
            // type.
            AddPropertyItemWithHandler(propertyIsCaseSensItem, UpdateIsCaseSens, "Value");
            AddPropertyItemWithHandler(propertyIsDisablePhoneticsItem, UpdateIsDisablePhonetics, "Value");
            // Watching both MaxValue and MinValue means a change at either end runs
            // UpdateSensitivityRange.
            AddPropertyItemWithHandler(propertySensitivityRangeItem, UpdateSensitivityRange, "MaxValue", "MinValue");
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
        #region Modify flags
        /// <summary>
        /// Updates the sensitivity range.
        /// </summary>
        private void UpdateSensitivityRange()
        {
            // Both ends are read and written together, so the node always receives the full
            // current range.
            var minSensitivity = this.propertySensitivityRangeItem.MinValue;
            var maxSensitivity = this.propertySensitivityRangeItem.MaxValue;
            this.node.SetSensitivity(minSensitivity, maxSensitivity);
        }

        /// <summary>
        /// Updates the case sensitive flag.
        /// </summary>
        private void UpdateIsCaseSens()
        {
            this.node.SetCaseSensFlag(this.propertyIsCaseSensItem.Value);
        }

        /// <summary>
        /// Updates the is to disable phonetics flag.
        /// </summary>
        private void UpdateIsDisablePhonetics()
        {
            this.node.SetPhonetxOffFlag(this.propertyIsDisablePhoneticsItem.Value);
        }

        /// <summary>
        /// Updates the element flag.
        /// </summary>
        private void UpdateIsElement()
        {
            // IsElement from the apply-type item becomes the node's element flag.
            this.node.SetElementFlag(propertyApplyTypeItem.IsElement);
        }
        #endregion
    }
}
