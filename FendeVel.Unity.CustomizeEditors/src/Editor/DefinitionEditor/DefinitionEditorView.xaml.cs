/*
 * Code-behind for the definition editor control. It loads its XAML and reads or writes the Prism
 * RegionManager attached property on this control. It takes its presenter through a write-only
 * Model, and it forwards the IEditorView IsVisibleChanged event to the control's WPF
 * IsVisibleChanged event so subscribers using the interface get real visibility changes.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;

using FendeVel.Unity.Common.Editor;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Presentation.Regions;

#endregion Using Directives

namespace FendeVel.Unity.CustomizeEditors.Editor.DefinitionEditor
{
    /// <summary>
    /// Interaction logic for DefinitionEditorView.xaml
    /// </summary>
    public partial class DefinitionEditorView : UserControl, IDefinitionEditorView
    {
        #region Constructors

        public DefinitionEditorView()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        public IRegionManager RegionManager
        {
            get { return Microsoft.Practices.Composite.Presentation.Regions.RegionManager.GetRegionManager(this); }
            set { Microsoft.Practices.Composite.Presentation.Regions.RegionManager.SetRegionManager(this, value); }
        }

        #endregion Properties

        #region IEditorView members
        /// <summary>
        /// Setting Model replaces the DataContext, so this view's bindings resolve against the
        /// assigned presenter. Assigning null, as the presenter's Dispose does, clears the
        /// DataContext.
        /// </summary>
        public object Model
        {
            set { DataContext = value; }
        }

        event DependencyPropertyChangedEventHandler IEditorView.IsVisibleChanged
        {
            add { IsVisibleChanged += value; }
            remove { IsVisibleChanged -= value; }
        }

        #endregion IEditorView members
    }
}
