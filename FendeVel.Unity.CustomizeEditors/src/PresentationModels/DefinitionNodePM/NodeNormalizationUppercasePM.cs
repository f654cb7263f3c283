/*
 * Binds the shared uppercase-normalization panel to this node type. The base supplies the
 * auto-uppercase item, and these overrides read and write the node's automatic uppercasing flag.
 */
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public class NodeNormalizationUppercasePM : NodeNormalizationUppercaseBasePM<DefNodeNormalizationUppercase>
    {
        public NodeNormalizationUppercasePM(IUnityContainer container) : base(container) { }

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
