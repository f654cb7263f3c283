/*
 * A diagram view holds an observable collection of shapes, links and nodes alike.
 */
using System.Collections.ObjectModel;
using FendeVel.Unity.DatabaseConnection.Shapes;

namespace FendeVel.Unity.DatabaseConnection.Views
{
    public interface IDiagramView
    {
        ObservableCollection<IDiagramShape> DiagramShapes { get; set; }
    }
}
