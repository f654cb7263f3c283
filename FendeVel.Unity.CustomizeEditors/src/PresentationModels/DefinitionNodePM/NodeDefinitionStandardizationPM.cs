/*
 * Concrete header-node presentation model for standardization definition nodes. It only binds the
 * inherited surface checkbox to the node: GetSurface reads the starting state, and SetSurface
 * stores the checkbox value whenever the item's Value changes.
 */
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyValidations;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyDescriptors;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public class NodeDefinitionStandardizationPM : AbstractHeaderNodePM<DefNodeDefinitionStandardization>
    {
        #region Public Method
        public NodeDefinitionStandardizationPM(IUnityContainer container) 
            : base(container)
        {
        }

        protected override void UpdateIsSurface()
        {
            this.node.SetSurface(this.propertyIsSurfaceItem.Value);
        }

        protected override bool GetIsSurface()
        {
            return this.node.GetSurface();
        }
        #endregion
    }
}
