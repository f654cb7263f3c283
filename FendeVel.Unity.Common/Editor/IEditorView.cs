using System.Windows;
using FendeVel.Unity.Common.Visuals;
using Microsoft.Practices.Composite.Regions;

namespace FendeVel.Unity.Common.Editor
{
    /// <summary>The view of an editor: it holds the editor's own regions and tells when it is shown or hidden.</summary>
    public interface IEditorView : IVisualView
    {
        IRegionManager RegionManager { get; set; }

        event DependencyPropertyChangedEventHandler IsVisibleChanged;
    }
}
