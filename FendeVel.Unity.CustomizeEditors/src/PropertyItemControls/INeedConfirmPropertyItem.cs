/*
 * Adds to IPropertyItem a confirm-before-apply flag, plus the prompt's caption and text.
 */
namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls
{
    public interface INeedConfirmPropertyItem : IPropertyItem
    {
        bool IsNeedConfirmBeforeApply { get; }
        string ConfirmationCaption { get; }
        string ConfirmationText { get; }
    }
}
