/*
 * Edits a normalization-trim node through one check box bound to the node's automatic-trimming
 * flag. The check box starts from the node's value and writes back when it changes.
 */
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;


namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeNormalizationTrimPM : NodePMBase<DefNodeNormalizationTrim>
    {
        #region Declarations
        private PropertyBooleanItem propertyIsTrimItem;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeNormalizationTrimPM"/> class.
        /// </summary>
        /// <param name="container"></param>
        public NodeNormalizationTrimPM(IUnityContainer container)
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
            propertyIsTrimItem = new PropertyBooleanItem(Resources.DefinitionNodeNormalizationTrimIsTrim ,
                node.GetAutomaticTrimming());
            AddPropertyItemWithHandler(propertyIsTrimItem, UpdateIsTrim, "Value");
        }

        private void UpdateIsTrim()
        {
            // Writes only when the check box differs from the node, so repeating the current value
            // does nothing.
            if (propertyIsTrimItem.Value != node.GetAutomaticTrimming())
            {
                node.SetAutomaticTrimming(propertyIsTrimItem.Value);
            }
        }
        #endregion

    }
}
