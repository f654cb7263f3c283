/*
 * Find pane presenter holding data controls keyed by integer, with a write-only ControlIndex.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.Views.FindPane
{
    public interface IFindPanePresenter
    {
        object View { get; }
        Dictionary<int, object> DicDataControls { get; }
        int ControlIndex { set; }
    }
}
