/*
 * Visual dialog view for grid options, receiving its model write-only.
 */
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.GridOptionDialogView
{
    public interface IGridOptionDialogView : IVisualView
    {
        object Model { set; }
    }
}
