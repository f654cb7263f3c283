/*
 * Confirm-capable selection item over IEntity values, with an edit label and settable flags for an
 * empty definition and for selecting an existing entity.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyEntityListSelectionItem : IPropertyListSelectionItem<IEntity>, ILabelPropertyItem
    {
        string EditLabel { get; }
        bool IsDefinitionEmpty { get; set; }
        bool IsSelectAnExistEntity { get; set; }
    }
}
