/*
 * Code-behind for a view that passes a commands object and a model to its toolbar and child
 * controls, and collapses or restores the properties and test panes as their regions gain or lose
 * active views. Setting RegionManager attaches the manager to this element and hooks the
 * ActiveViews changes of both regions. The two handlers then swap each pane's size with a
 * remembered value kept in a field.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;

using FendeVel.Unity.CustomizeEditors.Services;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionView
{
  /// <summary>
  /// Interaction logic for DefinitionView.xaml
  /// </summary>
  public partial class DefinitionView : UserControl, IDefinitionView
  {
    /// <summary>
    /// Last non-zero width of the properties pane, put back when a view is activated again; it
    /// starts as 1* so the first restore yields a proportional column.
    /// </summary>
    private GridLength propWidth;
    private GridLength testHight;

    public DefinitionView()
    {
      InitializeComponent();

      propWidth = new GridLength(1, GridUnitType.Star);
      testHight = new GridLength(1, GridUnitType.Star);
    }

    /// <summary>
    /// Only the toolbar receives the commands object, as its DataContext.
    /// </summary>
    public new object Commands
    {
      set
      {
        this.toolbar.DataContext = value;
      }
    }

    public System.Collections.Generic.IList<FendeVel.Framework.Commands.IVisualCommand> OpenQKBFileCommands
    {
      set
      {
        this.toolbar.OpenQKBFileCommands = value;
      }
    }

    /// <summary>
    /// One model is shared: the toolbar passes it to its zoom slider, and each listed child binds
    /// against it directly.
    /// </summary>
    public new object Model
    {
      set
      {
        this.toolbar.Model = value;

        this.deprecateInfo.DataContext = value;
        this.readOnlyInfo.DataContext = value;
        this.saveAllInfo.DataContext = value;
        this.cover.DataContext = value;
        this.transparentCover.DataContext = value;
        this.pfdRegion.DataContext = value;
        this.tabControl.DataContext = value;
      }
    }

    /// <summary>
    /// Gets or sets the regionManager value.
    /// </summary>
    public IRegionManager RegionManager
    {
      get
      {
        return Microsoft.Practices.Composite.Presentation.Regions.RegionManager.GetRegionManager(this);
      }
      set
      {
        // The Properties and Test regions must already be registered with this manager, because
        // they are looked up by name right after it is attached. Each assignment subscribes the
        // handlers again.
        Microsoft.Practices.Composite.Presentation.Regions.RegionManager.SetRegionManager(this, value);
        RegionManager.Regions[ViewRegionNames.PropertiesRegion].ActiveViews.CollectionChanged += OnPropRegionViewsChanged;
        RegionManager.Regions[ViewRegionNames.TestRegion].ActiveViews.CollectionChanged += OnTestRegionViewsChanged;
      }
    }

    private void OnPropRegionViewsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Example: with the pane at 300 px, deactivating its last view stores 300, sets the width to
      // 0 and hides the splitter; activating a view later puts 300 back.
      if ((sender as IViewsCollection).Count() == 0)
      {
        propSplitter.Visibility = Visibility.Hidden;
        propWidth = propContainer.Width;
        propContainer.Width = new GridLength(0);
      }
      else
      {
        propSplitter.Visibility = Visibility.Visible;
        propContainer.Width = propWidth;
      }
    }

    private void OnTestRegionViewsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Same scheme as the properties pane, applied to the test row's height instead of a column
      // width.
      if ((sender as IViewsCollection).Count() == 0)
      {
        testSplitter.Visibility = Visibility.Hidden;
        testHight = testContainer.Height;
        testContainer.Height = new GridLength(0);
      }
      else
      {
        testSplitter.Visibility = Visibility.Visible;
        testContainer.Height = testHight;
      }
    }
  }
}
