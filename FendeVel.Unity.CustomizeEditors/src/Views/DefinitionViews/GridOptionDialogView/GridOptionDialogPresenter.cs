/*
 * Dialog presenter holding grid display options: a style picked from a fixed list of display-name
 * and value pairs, a size picked from a fixed list of integers, and snap and visibility flags. The
 * constructor fills both lists, hides the help button and then sets itself as the view's model so
 * the view binds to it. Every property setter raises PropertyChanged so the bound controls update.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;

using FendeVel.Framework.Commands;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Regions;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Common.Visuals;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.Services;
using System.Windows;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.GridOptionDialogView
{
  public class GridOptionDialogPresenter : AbstractDialogPresenter, INotifyPropertyChanged
  {
    #region private fields
    private IUnityContainer container;
    private IGridOptionDialogView view;
    private IMessageBoxService msgSvc;

    /// <summary>
    /// Pair of a display name (Key) and a stored value (Value), e.g. "Dotted Line" and "DotLine".
    /// </summary>
    private KeyValuePair<string, string> selectedGridStyle;
    private IList<KeyValuePair<string, string>> gridStyleList;
    private int selectedGridSize;
    private IList<int> gridSizeList;
    private bool gridSnap;
    private bool gridVisible;
    #endregion

    #region public properties
    /// <summary>
    /// Looks up the pair by its Value: setting "DashLine" selects ("Dashed Line", "DashLine"). An
    /// unknown value yields the default pair, whose Value is null, so the getter then returns null.
    /// SingleOrDefault would throw if two entries shared a Value, which the fixed list avoids. Only
    /// SelectedGridStyle is announced as changed.
    /// </summary>
    public string SelectedGridStyleValue
    {
      get
      {
        return this.selectedGridStyle.Value;
      }
      set
      {
        SelectedGridStyle = GridStyleList.SingleOrDefault(item => item.Value == value);
      }
    }
    public KeyValuePair<string, string> SelectedGridStyle
    {
      get { return this.selectedGridStyle; }
      set
      {
        // The notification is raised on every set, even when the value is unchanged.
        selectedGridStyle = value;
        FirePropertyChanged("SelectedGridStyle");
      }
    }

    public IList<KeyValuePair<string, string>> GridStyleList
    {
      get { return this.gridStyleList; }
    }

    public int SelectedGridSize
    {
      get { return this.selectedGridSize; }
      set
      {
        selectedGridSize = value;
        FirePropertyChanged("SelectedGridSize");
      }
    }

    public IList<int> GridSizeList
    {
      get { return this.gridSizeList; }
    }

    public bool GridSnap
    {
      get { return gridSnap; }
      set
      {
        gridSnap = value;
        FirePropertyChanged("GridSnap");
      }
    }

    public bool GridVisible
    {
      get { return gridVisible; }
      set
      {
        gridVisible = value;
        FirePropertyChanged("GridVisible");
      }
    }
    #endregion public properties

    public GridOptionDialogPresenter(IUnityContainer container, IGridOptionDialogView view, IMessageBoxService msgSvc)
      : base(container)
    {
      this.container = container;
      this.view = view;
      this.msgSvc = msgSvc;

      Content = this.view;
      Title = "Grid Options";
      Help.Visibility = System.Windows.Visibility.Collapsed;
      // The lists raise no change notification of their own, so they are filled before the view
      // receives this presenter as its model.
      InitialList();
      this.view.Model = this;
    }

    private void InitialList()
    {
      gridStyleList = new List<KeyValuePair<string, string>>();
      gridStyleList.Add(new KeyValuePair<string, string>("Solid Line", "SolidLine"));
      gridStyleList.Add(new KeyValuePair<string, string>("Dotted Line", "DotLine"));
      gridStyleList.Add(new KeyValuePair<string, string>("Dashed Line", "DashLine"));
      gridStyleList.Add(new KeyValuePair<string, string>("Cross", "Cross"));
      gridStyleList.Add(new KeyValuePair<string, string>("Dot", "Dot"));
      // Offered grid sizes are 1, 5, 10, 25, 50 and 100.
      gridSizeList = new List<int>();
      gridSizeList.Add(1);
      gridSizeList.Add(5);
      gridSizeList.Add(10);
      gridSizeList.Add(25);
      gridSizeList.Add(50);
      gridSizeList.Add(100);
    }

    #region INotifyPropertyChanged Implementation
    public event PropertyChangedEventHandler PropertyChanged;
    private void FirePropertyChanged(string name)
    {
      // With no subscribers nothing is raised.
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(name));
    }
    #endregion INotifyPropertyChanged Implementation
  }
}
