/*
 * Code-behind for the chop-table editor control. It loads its XAML and reads or writes the Prism
 * RegionManager attached property on this control instance. It also forwards the IEditorView
 * IsVisibleChanged event to the control's own WPF IsVisibleChanged event, so subscribers using the
 * interface get real visibility changes.
 */
using System.Windows;
using System.Windows.Controls;

using FendeVel.Unity.Common.Editor;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Presentation.Regions;

namespace FendeVel.Unity.CustomizeEditors.Editor.ChopTableEditor
{
    /// <summary>
    /// Interaction logic for ChopTableEditorView.xaml
    /// </summary>
    public partial class ChopTableEditorView : UserControl, IChopTableEditorView
    {
        public ChopTableEditorView()
        {
            InitializeComponent();
        }

        #region Properties

        public IRegionManager RegionManager
        {
            get { return Microsoft.Practices.Composite.Presentation.Regions.RegionManager.GetRegionManager(this); }
            set { Microsoft.Practices.Composite.Presentation.Regions.RegionManager.SetRegionManager(this, value); }
        }

        #endregion Properties

        event DependencyPropertyChangedEventHandler IEditorView.IsVisibleChanged
        {
            add { IsVisibleChanged += value; }
            remove { IsVisibleChanged -= value; }
        }
    }
}
