/*
 * Hosts one visual either docked in a region or floating in its own window, and supplies detach,
 * reattach and close buttons that it places in two button regions. Setting Visual adds the detach
 * and close buttons and builds a docked frame; Show then displays the current frame through the UI
 * dispatcher. Toggling IsAttached swaps the dock button, closes the old frame and builds the other
 * kind at the view's current screen position. Close shuts the frame, stores a floating window's
 * position in settings for the next creation, and raises Closed; Dispose empties the button
 * regions and unhooks the button commands.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;

using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Visuals;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.Services;
using CUSTOM_SETTINGS = FendeVel.Unity.Common.Properties.Settings;
using VisualCommand = FendeVel.Unity.Common.Commands.VisualCommand;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionView
{
  using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
  public class SubregionFramePresenter : IVisualFramePresenter, INotifyPropertyChanged, IDisposable
  {
    #region private fields
    private IUnityContainer container;
    private ICommands commands;
    private IRegion region;
    /// <summary>
    /// Current docked container or floating window; null before a Visual is set and after Close.
    /// </summary>
    private IVisualFrameView frameView;

    private VisualCommand DetachView;
    private VisualCommand ReatachView;
    private VisualCommand CloseView;

    private Button deattachBtn;
    private Button reattachBtn;
    private Button closeBtn;

    /// <summary>
    /// The subregion used to display the DetachView and ReattachView buttons.
    /// </summary>
    private IRegion dockRegion;

    /// <summary>
    /// The subregion used to display the Close button.
    /// </summary>
    private IRegion closeRegion;

    private Dispatcher uiDispatcher;

    private ICustomizeIconService svcIcon;

    private IVisualPresenter visual;

    /// <summary>
    /// Starts docked; the Visual setter also resets this to true directly, bypassing the IsAttached
    /// setter.
    /// </summary>
    private bool isAttached = true;
    /// <summary>
    /// Set only when the work queued by Show runs, and cleared by Close; Close does nothing while
    /// it is false.
    /// </summary>
    private bool isShow = false;
    #endregion

    #region constructors
    public SubregionFramePresenter(IUnityContainer container, IRegion region, IRegion dockButtonRegion, IRegion closeButtonRegion)
    {
      this.container = container;
      this.svcIcon = this.container.Resolve<ICustomizeIconService>();
      this.region = region;
      this.dockRegion = dockButtonRegion;
      this.closeRegion = closeButtonRegion;

      DetachView = new VisualCommand(ExecuteDeattachView, svcIcon.GetIcon("DetachTabSmall.png"), Resources.CommandDetachViewTip);
      DetachView.IsEnabled = true;
      ReatachView = new VisualCommand(ExecuteReattachView, svcIcon.GetIcon("ReattachTabSmall.png"), Resources.CommandReattachViewTip);
      ReatachView.IsEnabled = true;
      CloseView = new VisualCommand(ExecuteCloseView, svcIcon.GetIcon("Close.png"), Resources.CommandCloseViewTip);
      CloseView.IsEnabled = true;

      deattachBtn = new Button { Content = new Image { Source = DetachView.Icon }, ToolTip = DetachView.ToolTip, Command = DetachView, Style = Application.Current.TryFindResource(ToolBar.ButtonStyleKey) as Style };
      reattachBtn = new Button { Content = new Image { Source = ReatachView.Icon }, ToolTip = ReatachView.ToolTip, Command = ReatachView, Style = Application.Current.TryFindResource(ToolBar.ButtonStyleKey) as Style };
      closeBtn = new Button { Content = new Image { Source = CloseView.Icon }, ToolTip = CloseView.ToolTip, Command = CloseView, Style = Application.Current.TryFindResource(ToolBar.ButtonStyleKey) as Style };

      // Show queues its work on this dispatcher, so frames are created and shown on the thread
      // that constructed the presenter.
      uiDispatcher = Dispatcher.CurrentDispatcher;
    }
    #endregion

    #region public methods
    public bool IsAttached
    {
      get
      {
        return isAttached;
      }
      set
      {
        if (isAttached != value)
        {
          isAttached = value;
          UpdateButtons();
          double left = 0;
          double top = 0;

          if (this.Visual != null && this.Visual.View is FrameworkElement)
          {
            var control = this.Visual.View as FrameworkElement;
            // Converts the view's origin inside its window to screen coordinates by adding the
            // window's position; e.g. a view at (20, 40) in a window at Left 100, Top 50 gives
            // (120, 90) for the new frame.
            var window = control.FindVisualAncestor<Window>();
            if (window != null)
            {
              var position = control.TransformToVisual(window).Transform(new System.Windows.Point(0, 0));
              left = position.X + window.Left;
              top = position.Y + window.Top;
            }
          }

          if (frameView != null)
          {
            // Unhooked first so that closing the old frame does not run OnFrameViewClosed, which
            // would close the whole presenter and clear frameView in the middle of the swap.
            frameView.Closed -= OnFrameViewClosed;
            frameView.Close();
          }

          CreateView(left, top);
          // The new frame is shown whatever isShow holds; the flag stays unchanged across the
          // swap.
          frameView.Show();
        }
      }
    }

    private void CreateView()
    {
      // Used for the first frame and after Close, so a floating window reopens where the last one
      // was closed, as saved by Close or by the window itself.
      double left = CUSTOM_SETTINGS.Default.ShellVisualFrameViewLeft;
      double top = CUSTOM_SETTINGS.Default.ShellVisualFrameViewTop;
      CreateView(left, top);
    }

    private void CreateView(double x, double y)
    {
      if (frameView != null)
      {
        frameView.Closed -= OnFrameViewClosed;
      }

      if (isAttached)
      {
        // A docked frame ignores the coordinates; they only place a floating window.
        frameView = new SubregionContainer(region);
      }
      else
      {
        var window = Visual.Container.Resolve<SubregionWindow>();
        if (this.Visual != null && this.Visual.View is FrameworkElement)
        {
          var control = this.Visual.View as FrameworkElement;
          // The floating window takes the view's current rendered size, so the content keeps its
          // size when it leaves the docked layout.
          window.Width = control.ActualWidth;
          window.Height = control.ActualHeight;
          window.Left = x;
          window.Top = y;
        }

        frameView = window;
      }
      // When the user closes a floating window, this handler routes the event into Close.
      frameView.Closed += OnFrameViewClosed;
      frameView.Visual = Visual;
    }

    private void OnFrameViewClosed(object sender, EventArgs e)
    {
      this.Close();
    }

    private void UpdateButtons()
    {
      if (dockRegion != null)
      {
        // Swaps the dock button for the one that offers the other mode.
        dockRegion.Remove(isAttached ? (object)reattachBtn : (object)deattachBtn);
        dockRegion.Add(isAttached ? (object)deattachBtn : (object)reattachBtn);
      }

      if (closeRegion != null)
      {
        // The close button is offered only while docked.
        if (isAttached)
        {
          closeRegion.Add(closeBtn);
        }
        else
        {
          closeRegion.Remove(closeBtn);
        }
      }
    }
    #endregion

    #region IVisualFramePresenter implementation
    #region properties
    public bool IsActive
    { get { return true; } }

    public IVisualPresenter Visual
    {
      get
      {
        return (visual);
      }
      set
      {
        visual = value;
        if (visual != null)
        {
          // Assigned to the field instead of the property, so no button swap or view rebuild
          // happens here; any new non-null visual starts docked.
          isAttached = true;
          this.InitButtons();
          CreateView();
        }
      }
    }

    private void InitButtons()
    {
      if (dockRegion != null)
      {
        dockRegion.Add(deattachBtn);
      }

      if (closeRegion != null)
      {
        closeRegion.Add(closeBtn);
      }
    }
    #endregion properties

    #region methods
    /// <summary>
    /// Displays the frame.
    /// </summary>
    public void Show()
    {
      // Runs asynchronously at Render priority, so IsVisible stays false until the queued work
      // executes.
      uiDispatcher.BeginInvoke(DispatcherPriority.Render, new System.Threading.ThreadStart(
        delegate
        {
          if (frameView == null)
          {
            CreateView();
          }

          isShow = true;
          frameView.Show();
        }));
    }

    /// <summary>
    /// Returns <c>True</c> if the frame is currently visible.
    /// </summary>
    public bool IsVisible
    {
      get
      {
        return (isShow);
      }
    }

    /// <summary>
    /// Closes the frame, if it is currently visible.
    /// </summary>
    /// <returns>Returns <c>True</c> if the frame was closed.</returns>
    public bool Close()
    {
      if (isShow && frameView != null)
      {
        // Only a floating window's position is saved; the parameterless CreateView reads it back
        // for the next frame.
        if (frameView is SubregionWindow)
        {
          SubregionWindow window = frameView as SubregionWindow;
          CUSTOM_SETTINGS.Default.ShellVisualFrameViewLeft = window.Left;
          CUSTOM_SETTINGS.Default.ShellVisualFrameViewTop =window.Top;
        }
        // Unhooked before closing so that the window's Closed event does not call back into this
        // method.
        frameView.Closed -= OnFrameViewClosed;
        frameView.Close();
        isShow = false;

        // Cleared so that a later Show builds a fresh frame through CreateView.
        frameView = null;
        if (Closed != null)
        {
          // Listeners receive null event arguments.
          Closed(this, null);
        }
      }
      return (true);
    }
    #endregion methods

    public event EventHandler Closed;
    public event PropertyChangedEventHandler PropertyChanged;
    #endregion IVisualFramePresenter implementation

    #region commands
    private void ExecuteDeattachView()
    {
      IsAttached = false;
    }
    private void ExecuteReattachView()
    {
      IsAttached = true;
    }
    private void ExecuteCloseView()
    {
      this.Close();
    }
    #endregion commands

    #region IDisposable Implementation
    /// <summary>
    /// Implements IDisposable
    /// </summary>
    public void Dispose()
    {
      if (frameView != null)
      {
        frameView.Closed -= OnFrameViewClosed;
      }

      // Removes every active view in each button region, not only this presenter's buttons.
      RemoveRegionViews(dockRegion);
      RemoveRegionViews(closeRegion);

      // Clearing the commands detaches the buttons from this presenter's command handlers.
      deattachBtn.Command = null;
      reattachBtn.Command = null;
      closeBtn.Command = null;
    }

    private void RemoveRegionViews(IRegion iRegion)
    {
      if (iRegion == null)
      {
        return;
      }

      // The views are copied first because removing them changes ActiveViews, which cannot change
      // while it is being enumerated.
      System.Collections.Generic.IList<object> viewList = new System.Collections.Generic.List<object>();
      foreach (var view in iRegion.ActiveViews)
      {
        viewList.Add(view);
      }
      foreach (var view in viewList)
      {
        iRegion.Remove(view);
      }
    }
    #endregion IDisposable Implementation
  }
}
