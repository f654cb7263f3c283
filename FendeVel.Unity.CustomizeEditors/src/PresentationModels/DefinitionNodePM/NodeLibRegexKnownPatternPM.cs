/*
 * Adds an ignore-flag checkbox below the base library items of a known-pattern regex node.
 * Toggling the box writes the flag to the node at once, with no validation. Library reads and
 * writes pass straight to the node.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;

    public class NodeLibRegexKnownPatternPM : AbstractNodeLibRegexPM<BlueFusionPP.DefNodeLibRegexKnownPattern>
    {
        /// <summary>
        /// Is ignored
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertyBooleanItem propertyIsIgnoreItem;
        
        public NodeLibRegexKnownPatternPM(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// Generates default propertyItems.
        /// </summary>
        /// 
        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();
            // The checkbox starts from the node's current ignore flag.
            var ignore = node.GetIgnoreFlag();
            propertyIsIgnoreItem = new PropertyItemControls.PropertyItems.PropertyBooleanItem(Properties.Resources.DefinitionNodeRegexKnownPatternIgnoreFamiliarSchemeLabel
                , ignore);
            // Each change of Value calls UpdateIsIgnore.
            AddPropertyItemWithHandler(propertyIsIgnoreItem, UpdateIsIgnore, "Value");
        }

        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }
        protected override void SetLibrary(string shortName)
        {
            node.SetLibrary(shortName);
        }

        private void UpdateIsIgnore()
        {
            // The checkbox value is written as is.
            node.SetIgnoreFlag(propertyIsIgnoreItem.Value);
        }
    }
}
