/*
 * Visual dialog view for confirming before apply, receiving its model write-only.
 */
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.ConfirmBeforeApplyDialogView
{
    public interface IConfirmBeforeApplyDialogView : IVisualView
    {
        object Model { set; }
    }
}
