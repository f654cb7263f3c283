/*
 * Base for normalization nodes that expose an automatic-uppercase check box. Subclasses supply how
 * the flag is read and written. The check box starts from GetAutomaticUppercasing, and each change
 * of its Value calls SetAutomaticUppercasing.
 */
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public abstract class NodeNormalizationUppercaseBasePM<T> : NodePMBase<T>
        where T : DefNode
    {
        #region Declarations

        protected IPropertyBooleanItem propertyIsAutoUppercaseItem;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeNormalizationUppercaseBasePM"/> class.
        /// </summary>
        /// <param name="container"></param>
        public NodeNormalizationUppercaseBasePM(IUnityContainer container)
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
            propertyIsAutoUppercaseItem = new PropertyBooleanItem(Resources.DefinitionEditorAutoUpperLabel,
                GetAutomaticUppercasing());
            AddPropertyItemWithHandler(propertyIsAutoUppercaseItem, UpdateIsAutoUppercase, "Value");
        }
        #endregion

        #region Abstract Methods

        /// <summary>
        /// Gets the automatic uppercasing.
        /// </summary>
        /// <returns></returns>
        protected abstract bool GetAutomaticUppercasing();

        /// <summary>
        /// Sets the automatic uppercasing.
        /// </summary>
        protected abstract void SetAutomaticUppercasing();
        #endregion

        #region Private Methods

        private void UpdateIsAutoUppercase()
        {
            // SetAutomaticUppercasing takes no argument. The new value is available to an override
            // through the protected propertyIsAutoUppercaseItem, which is set before any change
            // can fire.
            SetAutomaticUppercasing();
        }
        #endregion
    }
}
