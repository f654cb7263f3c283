/*
 * Visual dialog view for reloading a QKB, receiving its model write-only.
 */
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.ReloadQKBDialogView
{
    public interface IReloadQKBDialogView : IVisualView
    {
        object Model { set; }
    }
}
