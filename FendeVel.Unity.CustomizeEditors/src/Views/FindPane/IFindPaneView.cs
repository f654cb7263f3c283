/*
 * Find pane view that receives its model through a write-only property.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.FindPane
{
    public interface IFindPaneView
    {
        object Model { set; }
    }
}
