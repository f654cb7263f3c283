/*
 * Code-behind for the definition settings control: it loads its XAML and takes its model as the
 * binding source.
 */
using System.Windows.Controls;
using System.Windows;

using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionView
{
    /// <summary>
    /// Interaction logic for DefinitionSettingView.xaml
    /// </summary>
    public partial class DefinitionSettingView : UserControl, IDefinitionSettingView
    {
        public DefinitionSettingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigning sets the DataContext, so bindings resolve against that object. Null clears it,
        /// as DefinitionPresenter.Dispose does.
        /// </summary>
        public object Model
        {
            set
            {
                this.DataContext = value;
            }        
        
        }

    }
   
}
