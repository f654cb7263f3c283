/*
 * A combo column over plain strings, where each entity is the string, with no description and its
 * index in the column's copy of the list.
 */
using System;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns
{
    public class StringComboBoxColumn : DynamicSourceComboBoxColumn<string>
    {
        public StringComboBoxColumn(IList<string> items)
            : base(items)
        {
        }

        protected override GridEntity CreateGridEntity(string itemInfo)
        {
            return new GridEntity(itemInfo, null, items.IndexOf(itemInfo));
        }
    }
}
