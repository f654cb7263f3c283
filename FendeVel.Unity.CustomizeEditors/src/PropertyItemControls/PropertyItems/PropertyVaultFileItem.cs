/*
 * Property item that names one selected library file by its short name, together with the file
 * type key and an optional display name for the type. The constructors chain into the basic form
 * and add a type name, a confirmation flag, or a flag plus a caption. Of its own properties, only
 * SelectedShortName raises PropertyChanged, so listeners follow the selection through it.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyVaultFileItem : LabelPropertyItemBase, IPropertyVaultFileItem
    {
        protected string selectedShortName;

        public PropertyVaultFileItem(string label, string initialSelectedShortName, string type)
            : base(label, typeof(IPropertyVaultFileItem))
        {
            // The initial name is written to the field, not the setter, so construction raises no
            // event.
            this.selectedShortName = initialSelectedShortName;
            Type = type;
        }

        public PropertyVaultFileItem(string label, string initialSelectedShortName, string type, string typeName)
            : this(label, initialSelectedShortName, type)
        {
            TypeName = typeName;
        }

        public PropertyVaultFileItem(string label, string initialSelectedShortName, string type, bool isNeedConfirmBeforeApply)
            : this(label, initialSelectedShortName, type)
        {
            this.IsNeedConfirmBeforeApply = isNeedConfirmBeforeApply;
        }

        public PropertyVaultFileItem(string label, string initialSelectedShortName, string type, bool isNeedConfirmBeforeApply, string confirmationCaption)
            : this(label, initialSelectedShortName, type, isNeedConfirmBeforeApply)
        {
            this.ConfirmationCaption = confirmationCaption;
        }

        public string SelectedShortName
        {
            get
            {
                return this.selectedShortName;
            }
            set
            {
                // There is no equality check, so assigning the current name still raises the event
                // and makes any listening selection sync again.
                this.selectedShortName = value;
                FirePropertyChanged("SelectedShortName");
            }
        }
        public string SelectedFriendlyName { get; set; }
        public string Type { get; protected set; }
        public string TypeName { get; protected set; }

        public override void RefireChanged()
        {
            base.RefireChanged();
            FirePropertyChanged("SelectedShortName");
        }

        #region INeedConfirmSelectionPropertyItem 成員
        public string ConfirmationCaption { get; private set; }
        public bool IsNeedConfirmBeforeApply { get; private set; }

        /// <summary>
        /// Never supplies target indexes. ConfirmationText is never set here, so it stays null.
        /// </summary>
        public IList<int> TargetSelectIndexes { get { return null; } }
        public string ConfirmationText { get; private set; }
        #endregion
    }
}
