/*
 * View model for a connector line from a parent column row to a child column row. Setting either
 * endpoint rebuilds PathGeometry and raises change notifications, so a bound view redraws. The two
 * handlers take endpoints from TableColumnInfo senders: the right connect point for the parent and
 * the left one for the child.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using FendeVel.Unity.DatabaseConnection.Models;
using System.ComponentModel;

namespace FendeVel.Unity.DatabaseConnection.Shapes
{
  public class LinkPM : ILinkPM, INotifyPropertyChanged
  {
    private Point parentPoint;
    private Point childPoint;
    private PathGeometry pathGeometry;

    public LinkPM()
    {
    }

    public Point ParentPoint
    {
      get { return parentPoint; }
      // UpdatePath runs before the ParentPoint notification, so a PathGeometry notification fires
      // first and listeners already see the new geometry.
      set
      {
        parentPoint = value;
        UpdatePath();
        this.OnPropertyChanged("ParentPoint");
      }
    }

    public Point ChildPoint
    {
      get { return childPoint; }
      set
      {
        childPoint = value;
        UpdatePath();
        this.OnPropertyChanged("ChildPoint");
      }
    }

    public PathGeometry PathGeometry
    {
      get { return pathGeometry; }
      set
      {
        pathGeometry = value;
        OnPropertyChanged("PathGeometry");
      }
    }

    public string Id { get; set; }

    #region INotifyPropertyChanged Members

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string name)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
      }
    }
    #endregion

    /// <summary>
    /// Senders that are not TableColumnInfo are ignored.
    /// </summary>
    public void ParentPropertyChanged(object sender, System.EventArgs e)
    {
      var row = sender as TableColumnInfo;

      if (row == null)
      {
        return;
      }

      this.ParentPoint = row.RightConnectPoint;
    }

    public void ChildPropertyChanged(object sender, System.EventArgs e)
    {
      var row = sender as TableColumnInfo;

      if (row == null)
      {
        return;
      }

      this.ChildPoint = row.LeftConnectPoint;
    }

    /// <summary>
    /// Builds one figure: the parent point, a point 5 to its right, a point 11 left of the child at
    /// the child's height, then the child. Example: parent (100,40) and child (200,80) give
    /// (100,40), (105,40), (189,80), (200,80).
    /// </summary>
    void UpdatePath()
    {
      PathGeometry path = new PathGeometry();

      PathFigure figure = new PathFigure();
      figure.StartPoint = ParentPoint;

      // build the polyline segments
      List<Point> points = new List<Point>();

      // the first line should come out one space

      points.Add(new Point(this.ParentPoint.X + 5, this.ParentPoint.Y));

      points.Add(new Point(this.ChildPoint.X - 3 - 8, this.ChildPoint.Y));
      points.Add(ChildPoint);

      figure.Segments.Add(new PolyLineSegment(points, true));

      path.Figures.Add(figure);

      this.PathGeometry = path;
    }

  }
}
