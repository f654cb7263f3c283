/*
 * Edits a phonetics library node: next to the base library chooser it adds a sensitivity range.
 * Both a library change and a range change go through SaveAll, which validates and then writes the
 * library short name, minimum and maximum to the node in one call.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;
using System;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// NodeLibPhoneticsPM
    /// </summary>
    public class NodeLibPhoneticsPM : LibraryFileNodePMBase<DefNodeLibPhonetics>
    {
        private PropertySensitivityRangeItem propertySensitivityRangeItem = null;

        public NodeLibPhoneticsPM(IUnityContainer container) : base(container) {}

        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();

            // These are starting values passed by reference, which GetSensitivity can overwrite
            // with the node's stored range.
            int min = 50;
            int max = 100;
            node.GetSensitivity(ref min, ref max);

            // The constructor takes the maximum before the minimum.
            propertySensitivityRangeItem = new PropertySensitivityRangeItem(null, max, min);
            AddSeparator();

            // An edit to either bound saves all three values.
            AddPropertyItemWithHandler(propertySensitivityRangeItem, SaveAll, "MaxValue", "MinValue");
        }

        protected override IPropertyVaultFileItem CreateVaultFileItem()
        {
            return PropertyItemFactory.CreatePropertyPhonetixItem(Resources.DefinitionNodePhoneticsNameLabel, GetLibrary());
        }

        /// <summary>
        /// Routes library changes through SaveAll so the current range is written together with the
        /// new library.
        /// </summary>
        protected override void UpdateLibrary()
        {
            SaveAll();
        }

        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }

        protected override string VaultFielErrorMsg
        {
            get { return Resources.DefinitionNodeRequiredPhoneticsMsg; }
        }

        private void SaveAll()
        {
            // When validation fails, nothing is written to the node.
            if (ValidateChanges())
            {
                String newLibName = propertyVaultItem.SelectedShortName;
                int min = propertySensitivityRangeItem.MinValue;
                int max = propertySensitivityRangeItem.MaxValue;
                node.Set(newLibName,min,max);
            }
        }
    }
}
