/*
 * Adds a boolean surface-flag property item to definition-node presentation models. Subclasses
 * supply GetIsSurface to seed the checkbox and UpdateIsSurface to write it back. InitPropertyItems
 * creates the item from the node's current value and runs UpdateIsSurface whenever the item's
 * Value changes.
 */
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyDescriptors;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public abstract class AbstractHeaderNodePM<T> : NodePMBase<T> where T : DefNode
    {
        /// <summary>
        /// Null until InitPropertyItems has run.
        /// </summary>
        protected IPropertyBooleanItem propertyIsSurfaceItem;

        protected abstract void UpdateIsSurface();
        protected abstract bool GetIsSurface();

        public AbstractHeaderNodePM(IUnityContainer container)
            : base(container)
        {
        }

        protected override void InitPropertyItems()
        {
            propertyIsSurfaceItem = new PropertyBooleanItem(Resources.DefinitionNodeSurfaceDefinitionInApp, GetIsSurface());
            AddPropertyItemWithHandler(propertyIsSurfaceItem, UpdateIsSurface, "Value");
        }
    }
}
