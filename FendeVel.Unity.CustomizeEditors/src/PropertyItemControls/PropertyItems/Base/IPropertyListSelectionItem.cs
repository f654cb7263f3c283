/*
 * Labelled, confirm-capable item exposing a list of T and a settable selected index.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base
{
    public interface IPropertyListSelectionItem<T> : ILabelPropertyItem, INeedConfirmSelectionPropertyItem
    {
        int SelectedIndex { get; set; }
        IList<T> Items { get; }
    }
}
