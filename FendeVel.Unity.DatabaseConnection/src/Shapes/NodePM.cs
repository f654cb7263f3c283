/*
 * View model for one table shape in a diagram. It holds schema and table names, the table object,
 * column rows and an X/Y position. Only PositionX and PositionY raise PropertyChanged; the other
 * properties are plain auto-properties that change without notification.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DatabaseConnection.Models;
using System.Collections.ObjectModel;
using FendeVel.Unity.DatabaseConnection.Commands;
using System.ComponentModel;

namespace FendeVel.Unity.DatabaseConnection.Shapes
{
  public class NodePM : INodePM, INotifyPropertyChanged
  {
    #region Variables
    private double positionX;
    private double positionY;
    #endregion

    #region Construction

    /// <summary>
    /// Starts at the origin with an empty Columns collection, so rows can be added without a null
    /// check. Adding rows notifies through the ObservableCollection, but replacing Columns through
    /// its setter raises nothing.
    /// </summary>
    public NodePM()
    {
      this.positionX = 0;
      this.positionY = 0;
      this.Columns = new ObservableCollection<ITableColumnInfo>();
    }
    #endregion

    #region Properties
    public string SchemaName { get; set; }

    public string TableName { get; set; }

    public double PositionX
    {
      get { return positionX; }
      set
      {
        positionX = value;
        this.OnPropertyChanged("PositionX");
      }
    }

    public double PositionY
    {
      get { return positionY; }
      set
      {
        positionY = value;
        this.OnPropertyChanged("PositionY");
      }
    }

    public ITable Table { get; set; }
    #endregion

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

    #region INodePM Members


    public object Commands { get; set; }

    #endregion

    #region IDiagramShape Members

    public string Id{ get; set; }

    public ObservableCollection<ITableColumnInfo> Columns { get; set; }

    #endregion
  }
}
