/*
 * Labelled item that offers AbbrevDescInfo Items and a settable list of selected indexes, so that
 * several entries can be selected together.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyCategoryMultiSelectionItem : ILabelPropertyItem
    {
        IList<AbbrevDescInfo> Items { get; }
        IList<int> SelectedIndexs { get; set; }
    }
}
