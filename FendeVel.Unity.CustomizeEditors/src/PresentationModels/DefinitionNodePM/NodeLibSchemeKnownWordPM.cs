namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;

    /// <summary>
    /// View model of NodeLibSchemeKnownWordPM
    /// </summary>
    public class NodeLibSchemeKnownWordPM : AbstractNodeLibSchemePM<BlueFusionPP.DefNodeLibSchemeKnownWord>
    {
        /// <summary>
        /// Is sensitive flag.
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertyBooleanItem propertyCaseSensItem;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="NodeLibSchemeKnownWordPM"/> class.
        /// </summary>
        public NodeLibSchemeKnownWordPM(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// Inits the property items.
        /// </summary>
        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();

            this.propertyCaseSensItem = PropertyItemControls.PropertyItems.PropertyItemFactory.CreateCaseSensitivePropertyItem(node.GetCaseSensFlag());
            AddPropertyItemWithHandler(propertyCaseSensItem, UpdateCaseSensFlag, "Value");
        }

        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }
        protected override void SetLibrary(string shortName)
        {
            node.SetLibrary(shortName);
        }

        public override bool ValidateChanges()
        {
            bool ret = base.ValidateChanges();
            if (ret)
            {
                var errorMsg = string.Empty;
                // A failed node check sets the message and marks the changes as invalid.
                if (!BFPPNode.GetValid(ref errorMsg))
                {
                    ValidationErrorMSG = errorMsg;
                    ret = false;
                }
            }
            return ret;
        }

        #region modify flags

        private void UpdateCaseSensFlag()
        {
            node.SetCaseSensFlag(this.propertyCaseSensItem.Value);
        }
        #endregion
    }
}
