/*
 * Code-behind for the options view. Model is stored as DataContext, so the XAML bindings resolve
 * against the presentation model the presenter assigns, and IsDataValid reports true
 * unconditionally.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Presentation;
using FendeVel.Unity.Common.Views.Options;

namespace FendeVel.Unity.CustomizeEditors.OptionsView
{
    public partial class CustomizeEditorsOptionsView : UserControl, ICustomizeEditorsOptionsView, IOptionsPanelView
    {
        public CustomizeEditorsOptionsView()
        {
            InitializeComponent();
        }

        #region ICustomizeEditorsOptionsView Members

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        public bool IsDataValid
        {
            get { return true; }
        }

        #endregion
    }
}
