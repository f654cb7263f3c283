/*
 * Concrete header-node presentation model for analysis definition nodes. It only binds the
 * inherited surface checkbox to the node: GetSurface reads the initial state, and SetSurface
 * writes the checkbox value back whenever the item's Value changes. Everything else comes from
 * AbstractHeaderNodePM and NodePMBase.
 */
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Menu;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyDescriptors;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public class NodeDefinitionAnalysisPM : AbstractHeaderNodePM<DefNodeDefinitionAnalysis>
    {
        #region Public Method
        public NodeDefinitionAnalysisPM(IUnityContainer container)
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
