/*
 * Disposable presenter that is handed a node's property model and exposes a view object.
 */
using System;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls
{
    public interface INodePropertiesPresenter:IDisposable
    {
        INodePropertyPM Node { set; }
        object View { get; }
    }
}
