/*
 * Describes a diagram link by a parent point, a child point and a WPF path geometry, and
 * redeclares Id from IDiagramShape.
 */
using System.Windows;
using System.Windows.Media;

namespace FendeVel.Unity.DatabaseConnection.Shapes
{
    public interface ILinkPM : IDiagramShape
    {
        Point ParentPoint { get; set; }
        Point ChildPoint { get; set; }
        PathGeometry PathGeometry { get; set; }
        new string Id { get; set; }
    }
}
