/*
 * Presentation model for a match score threshold node. One double item shows node.Threshold() and,
 * after each validated change, passes the new value back through the setter overload of Threshold.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeMatchScoreThresholdPM : NodePMBase<DefNodeMatchScoreThreshold>
    {
        //Property item for 'threshold'.
        private PropertyDoubleItem propertyThresholdItem;

        public NodeMatchScoreThresholdPM(IUnityContainer container) : base(container) { }

        /// <summary>
        /// Init property items in panel. Sequence is important.
        /// </summary>
        protected override void InitPropertyItems()
        {
            //Property item creation for 'threshold'.
            propertyThresholdItem = new PropertyDoubleItem(Resources.DefinitionNodeScoreThresholdLabel, node.Threshold());

            // There is no base.InitPropertyItems call, so this item is the panel's only entry.
            AddPropertyItemWithHandler(propertyThresholdItem, UpdateThreshold, "Value");
        }

        private void UpdateThreshold()
        {
            // An invalid change leaves the node's stored threshold as it was.
            if (ValidateChanges())
            {
                // Set values
                node.Threshold(propertyThresholdItem.Value);
            }
        }
    }
}
