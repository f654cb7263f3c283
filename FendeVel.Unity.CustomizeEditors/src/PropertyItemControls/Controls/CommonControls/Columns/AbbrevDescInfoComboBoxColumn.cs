/*
 * A combo-box column over AbbrevDescInfo items that shows each item's Name by default, or its
 * LongFormat when ShowDescription is set.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns
{
    public class AbbrevDescInfoComboBoxColumn : DynamicSourceComboBoxColumn<AbbrevDescInfo>
    {
        private bool showDescription;

        public AbbrevDescInfoComboBoxColumn(IList<AbbrevDescInfo> items)
            : base(items)
        {
            DisplayMemberPath = "Name";
        }

        public bool ShowDescription
        {
            get
            {
                return showDescription;
            }
            set
            {
                if (showDescription != value)
                {
                    showDescription = value;
                    // DisplayMemberPath changes only on a real toggle, so setting the same value
                    // again does nothing.
                    DisplayMemberPath = showDescription ? "LongFormat" : "Name";
                }
            }
        }

        protected override GridEntity CreateGridEntity(AbbrevDescInfo itemInfo)
        {
            // The index is the item's position in the column's own copy of the list. IndexOf
            // returns the first match, so equal items share an index.
            return new GridEntity(itemInfo.Abbreviation, itemInfo.Description, items.IndexOf(itemInfo), itemInfo.LongFormat);
        }
    }
}
