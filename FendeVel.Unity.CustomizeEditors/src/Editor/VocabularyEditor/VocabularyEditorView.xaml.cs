/*
 * WPF user control that acts as the vocabulary editor's view. It stores its region manager as an
 * attached property on itself and passes the interface's visibility event through to the control's
 * own event.
 */
using System.Windows.Controls;
using FendeVel.Unity.Common.Editor;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using System.ComponentModel;
using System.Windows;

namespace FendeVel.Unity.CustomizeEditors.Editor.VocabularyEditor
{
    /// <summary>
    /// Interaction logic for VocabularyEditorView.xaml
    /// </summary>
    public partial class VocabularyEditorView : UserControl, IVocabularyEditorView
    {
        #region IVocabularyEditorView Members

        /// <summary>
        /// Reads and writes the attached region manager on this control, so regions declared inside
        /// it resolve against whatever manager the presenter assigns.
        /// </summary>
        public IRegionManager RegionManager
        {
            get
            {
                return Microsoft.Practices.Composite.Presentation.Regions.RegionManager.GetRegionManager(this);
            }
            set
            {
                Microsoft.Practices.Composite.Presentation.Regions.RegionManager.SetRegionManager(this, value);
            }
        }


        /// <summary>
        /// Handlers added or removed through the interface go straight onto
        /// UIElement.IsVisibleChanged.
        /// </summary>
        event DependencyPropertyChangedEventHandler IEditorView.IsVisibleChanged
        {
            add { this.IsVisibleChanged += value; }
            remove { this.IsVisibleChanged -= value; }
        }

        #endregion
                
        public VocabularyEditorView()
        {
            InitializeComponent();
        }
    }
}
