/*
 * A list property item of IParameterEntity entries. It holds maximum lengths for value and
 * description, a default index, a uniqueness error message, and a confirmation caption and text.
 * Entries can be added and removed but not reordered. It always reports that applying needs
 * confirmation, and DefaultIndex raises a notice only when the index actually changes.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyValueDescriptionListItem : PropertyListItemWithHandlerBase<IParameterEntity>,
                                                    IPropertyValueDescriptionListItem, 
                                                    INeedConfirmPropertyItem
    {
        public PropertyValueDescriptionListItem(string label, 
                                                IList<IParameterEntity> list,
                                                int defaultIndex,
                                                int valueMaxLength,
                                                int descriptionMaxLength,
                                                NotifyCollectionChangedEventHandler handler,
                                                string validationUniquenessErrorMSGForEntityValue,
                                                string confirmationCaption,
                                                string confirmationText)
            : base(list, handler, typeof(IPropertyValueDescriptionListItem))
        {
            this.Label              = label;
            // The field is set directly, so construction raises no DefaultIndex notice.
            this.defaultIndex       = defaultIndex;
            this.ValueMaxLength     = valueMaxLength;
            this.DescriptionMaxLength   = descriptionMaxLength;
            this.CanAddRemove       = true;
            this.CanAdjustOrder     = false;
            this.ValidationUniquenessErrorMSGForEntityValue = validationUniquenessErrorMSGForEntityValue;
            this.ConfirmationCaption    = confirmationCaption;
            this.ConfirmationText       = confirmationText;
        }

        public int ValueMaxLength { get; private set; }
        public int DescriptionMaxLength { get; private set; }

        /// <summary>
        /// The index is stored as given; nothing here compares it with the list's length.
        /// </summary>
        private int defaultIndex;
        public int DefaultIndex 
        { 
            get { return this.defaultIndex; }
            set 
            {
                // For example, assigning 2 when the index is already 2 raises nothing, while
                // assigning 3 stores it and raises DefaultIndex.
                if (this.defaultIndex != value) 
                {
                    this.defaultIndex = value;
                    FirePropertyChanged("DefaultIndex");
                }
            }
        }
        public string ValidationUniquenessErrorMSGForEntityValue { get;private set; }

        /// <summary>
        /// Always true, whatever the constructor received; this is how the class satisfies
        /// INeedConfirmPropertyItem.
        /// </summary>
        public bool IsNeedConfirmBeforeApply
        {
            get { return true; }
        }

        public string ConfirmationCaption { get; private set; }

        public string ConfirmationText { get; private set; }
    }
}
