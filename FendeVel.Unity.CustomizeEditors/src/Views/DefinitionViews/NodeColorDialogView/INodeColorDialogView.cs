/*
 * Visual dialog view for node colours, receiving its model write-only.
 */
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.NodeColorDialogView
{
    public interface INodeColorDialogView : IVisualView
    {
        object Model { set; }
    }
}
