/*
 * Topmost floating window that fulfils the frame-view contract by forwarding Show, Activate, Close
 * and the Closing and Closed events to the WPF window. Setting Visual copies the visual's title,
 * icon and view into the window and follows later changes to them through PropertyChanged. It
 * writes its position and size into shared settings on every close, and also at source
 * initialization when Left is negative.
 */
using System;
using System.Reflection;

using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Visuals;

using Microsoft.Practices.Unity;
using System.Windows;
using System.Windows.Controls;
using CUSTOM_SETTINGS = FendeVel.Unity.Common.Properties.Settings;
using System.Windows.Media;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionView
{
  public class SubregionWindow : Window, IVisualFrameView
  {
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

    #region private fields
    private IUnityContainer container;
    private Button btnDock;
    #endregion

    /// <summary>
    /// Builds a dock button bound to the shared ReattachTab command, with that command's icon and
    /// tooltip and the toolbar button style, and keeps the window above other windows.
    /// </summary>
    public SubregionWindow(ICommands commands, IUnityContainer container)
    {
      this.container = container;

      Image image = new Image();
      image.Source = commands.ReattachTab.Icon;
      image.Stretch = Stretch.None;

      btnDock = new Button();
      btnDock.Content = image;
      btnDock.Command = commands.ReattachTab;
      btnDock.ToolTip = commands.ReattachTab.ToolTip;
      btnDock.Style = Application.Current.TryFindResource(ToolBar.ButtonStyleKey) as Style;

      Topmost = true;
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
      base.OnSourceInitialized(e);
      // Only a window that starts at a negative horizontal position writes its bounds here;
      // otherwise the settings stay untouched until the window closes.
      if (Left < 0)
      {
        CUSTOM_SETTINGS.Default.ShellVisualFrameViewLeft = Left;
        CUSTOM_SETTINGS.Default.ShellVisualFrameViewTop = Top;
        CUSTOM_SETTINGS.Default.ShellVisualFrameViewWidth = this.Width;
        CUSTOM_SETTINGS.Default.ShellVisualFrameViewHeight = this.Height;
      }
    }

    protected override void OnClosed(EventArgs e)
    {
      // Content is released before the base close so the view can be hosted elsewhere, since a WPF
      // element can have only one parent; the dock button's command is unhooked as well.
      this.Content = null;
      btnDock.Command = null;
      base.OnClosed(e);
      // The window returns to normal state before its position and size are written to settings.
      WindowState = WindowState.Normal;
      CUSTOM_SETTINGS.Default.ShellVisualFrameViewLeft = Left;
      CUSTOM_SETTINGS.Default.ShellVisualFrameViewTop = Top;
      CUSTOM_SETTINGS.Default.ShellVisualFrameViewWidth = this.Width;
      CUSTOM_SETTINGS.Default.ShellVisualFrameViewHeight = this.Height;
    }

    #region IVisualFrameView Implementation
    void IVisualFrameView.Show()
    {
      this.Show();
    }

    bool IVisualFrameView.Activate()
    {
      return (this.Activate());
    }

    void IVisualFrameView.Close()
    {
      this.Close();
    }

    event System.ComponentModel.CancelEventHandler IVisualFrameView.Closing
    {
      add { this.Closing += value; }
      remove { this.Closing -= value; }
    }

    /// <summary>
    /// Forwarding to the window's own Closed event means presenter handlers run when the user
    /// closes the window.
    /// </summary>
    event EventHandler IVisualFrameView.Closed
    {
      add { this.Closed += value; }
      remove { this.Closed -= value; }
    }
    #endregion IVisualFrameView Implementation

    private IVisualPresenter _visual;
    public IVisualPresenter Visual
    {
      get
      {
        return (_visual);
      }
      set
      {
        _visual = value;
        if (_visual != null)
        {
          this.Title = value.Title;
          this.Icon = value.Icon;
          this.Content = value.View;
          // Visuals that raise PropertyChanged keep the title, icon and content in step; others
          // are copied once.
          INotifyPropertyChanged notifyPropertyChanged = _visual as INotifyPropertyChanged;
          if (notifyPropertyChanged != null)
          {
            notifyPropertyChanged.PropertyChanged += new PropertyChangedEventHandler(HandlePropertyChanged);
          }
        }
        else
        {
          // Clearing Visual empties the window, which also releases the previous view from it.
          this.Title = "";
          this.Icon = null;
          this.Content = null;
        }
      }
    }

    private void HandlePropertyChanged(object source, PropertyChangedEventArgs e)
    {
      // Only Title, Icon and View are mirrored; other property names are ignored.
      switch (e.PropertyName)
      {
        case "Title":
          this.Title = _visual.Title;
          break;

        case "Icon":
          this.Icon = _visual.Icon;
          break;

        case "View":
          this.Content = _visual.View;
          break;
      }
    }
  }
}
