/*
 * Labelled, confirm-capable selection item with settable short and friendly names of the selection
 * and read-only Type and TypeName strings.
 */
using System;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyVaultFileItem : ILabelPropertyItem, INeedConfirmSelectionPropertyItem
    {
        string SelectedShortName { get; set; }
        string SelectedFriendlyName { get; set; }
        string Type { get; }
        string TypeName { get; }
    }
}
