/*
 * Binds the shared uppercase-normalization panel to a match node. The base class supplies the
 * auto-uppercase item, and these overrides read and write the node's automatic uppercasing flag.
 */
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public class NodeNormalizationUppercaseMatchPM : NodeNormalizationUppercaseBasePM<DefNodeNormalizationUppercaseMatch>
    {
        public NodeNormalizationUppercaseMatchPM(IUnityContainer container) : base(container) { }

        protected override bool GetAutomaticUppercasing()
        {
            return node.GetAutomaticUppercasing();
        }

        protected override void SetAutomaticUppercasing()
        {
            node.SetAutomaticUppercasing(propertyIsAutoUppercaseItem.Value);
        }
    }
}
