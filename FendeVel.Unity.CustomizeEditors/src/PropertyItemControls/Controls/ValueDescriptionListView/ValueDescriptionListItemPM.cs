/*
 * Editable row model for one name and description pair in a list. Both setters turn null into an
 * empty string, trim the input and cut it to a set maximum length before notifying. Validation has
 * two paths: the string indexer flags an empty name, and Error adds a uniqueness warning when
 * another row in ExistedPMItems, a sibling list assigned from outside, has the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ValueDescriptionListView
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class ValueDescriptionListItemPM : AbstractEditRowItemPM, IListItem<ValueDescriptionListItemPM>
    {
        /// <summary>
        /// Initializes a new instance of the ValueDescriptionListItemPM class
        /// </summary>
        public ValueDescriptionListItemPM()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ValueDescriptionListItemPM class
        /// </summary>
        public ValueDescriptionListItemPM(int valueMaxLength, int descriptionMaxLength)
        {
            ValueMaxLength = valueMaxLength;
            DescriptionMaxLength = descriptionMaxLength;
        }

        #region IListItem<ValueDescriptionListItemPM> 成員
        /// <summary>
        /// 同層間其他的 item，用來檢查 Name 是否重複。
        /// </summary>
        public IList<ValueDescriptionListItemPM> ExistedPMItems { get; set; }
        #endregion

        /// <summary>
        /// Length limits for Name and Description. With the parameterless constructor they stay 0
        /// unless set later, and then every input is cut to an empty string.
        /// </summary>
        public int ValueMaxLength { get; internal set; }
        public int DescriptionMaxLength { get; internal set; }

        string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // The value is compared after trimming but before truncation. With ValueMaxLength
                // 3, setting " abcde " stores "abc".
                string tempName = value == null ? string.Empty : value.Trim();
                if (string.Equals(name, tempName))
                {
                    return;
                }
                name = tempName.Length > ValueMaxLength ? tempName.Substring(0, ValueMaxLength) : tempName;
                FirePropertyChanged("Name");
            }
        }

        string description;
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                string tempDescription = value == null ? string.Empty : value.Trim();
                if (string.Equals(description, tempDescription))
                {
                    return;
                }
                this.description = tempDescription.Length > DescriptionMaxLength ? tempDescription.Substring(0, DescriptionMaxLength) : tempDescription;
                FirePropertyChanged("Description");
            }
        }

        public override string Error
        {
            get
            {
                string info = base.Error;
                if (HasExisted())
                {
                    // When the name is a duplicate, the uniqueness message is added after the base
                    // error, with a line break only if the base error is not empty.
                    return string.Format("{0}{1}{2}", base.Error, info.Length == 0 ? "" : Environment.NewLine, Resources.ValueDescriptionListViewNameUniquenessWarningMessage);
                }
                return info;
            }
        }

        private bool HasExisted()
        {
            // The count includes this row when it is in the list, so more than one match means a
            // real duplicate. A null list never reports one.
            return ExistedPMItems != null && 1 < ExistedPMItems.Count(pm => string.Equals(pm.Name, this.Name));
        }

        public override string this[string propertyName]
        {
            get
            {
                // An empty name takes priority over any error the base reports for Name.
                if (propertyName == "Name" && string.IsNullOrEmpty(Name))
                {
                    return Resources.ValueDescriptionListViewNameEmptyWarningMessage;
                }
                return base[propertyName];
            }
        }
    }
}
