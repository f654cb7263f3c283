/*
 * Exposes a view model's confirm-before-apply flag and its prompt caption.
 */
namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls
{
    public interface INeedConfirmViewPM
    {
        bool IsNeedConfirmBeforeApply { get; }
        string ConfirmationCaption { get; }
    }
}
