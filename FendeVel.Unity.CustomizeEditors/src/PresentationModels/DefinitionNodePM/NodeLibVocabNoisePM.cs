/*
 * Presentation model for a noise vocabulary node. After the base panel items it adds one
 * sensitivity range item, seeded from the node. Whenever the range changes or the library is
 * updated, it writes the vault name and the range back to the node through node.Set.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public class NodeLibVocabNoisePM : AbstractNodeLibVocabPM<DefNodeLibVocabNoise>
    {
        #region Definition Property Items

        //Property item for 'sensitivity range'.
        private PropertySensitivityRangeItem propertySensitivityRangeItem;

        #endregion

        public NodeLibVocabNoisePM(IUnityContainer container) : base(container) { }

        /// <summary>
        /// Init property items in panel. Sequence is important.
        /// </summary>
        protected override void InitPropertyItems()
        {
            //The basic info group on panel.
            base.InitPropertyItems();
            AddSeparator();

            // These defaults are passed by ref, so if GetSensitivity leaves them untouched the
            // item opens at 50 to 100.
            int minValue = 50, maxValue = 100;
            node.GetSensitivity(ref minValue, ref maxValue);

            //Property item creation for 'sensitivity range'.
            propertySensitivityRangeItem = new PropertySensitivityRangeItem(null, maxValue, minValue);
            propertySensitivityRangeItem.IsEditable = IsValidFile;    //Initial editable state.
            // An edit to either MaxValue or MinValue runs UpdateSensitivityRange, which saves only
            // after ValidateChanges passes.
            AddPropertyItemWithHandler(propertySensitivityRangeItem, UpdateSensitivityRange, "MaxValue", "MinValue");
        }

        protected override void UpdateLibrary()
        {
            SaveAll();
        }

        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }

        /// <summary>
        /// Sends the vault short name and both ends of the range to the node in one call, so the
        /// node receives them together.
        /// </summary>
        private void SaveAll()
        {
            // Get values
            string newVaultName = propertyVaultItem.SelectedShortName;
            int minValue = propertySensitivityRangeItem.MinValue;
            int maxValue = propertySensitivityRangeItem.MaxValue;
           
            // Set values
            node.Set(newVaultName, minValue, maxValue);
        }

        private void UpdateSensitivityRange()
        {
            if (ValidateChanges())
            {
                SaveAll();
            }
        }
    }
}
