/*
 * A WPF user control that hosts the input and output data areas. Its Model property reads and
 * writes DataContext, so the data inputs/outputs presenter that assigns itself as Model becomes
 * the binding source for this control's XAML.
 */
using System.Windows;
using System.Windows.Controls;

using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.ViewContainer;

namespace FendeVel.Unity.IntegrationServers.Views.DataInputsOutputsView
{
    /// <summary>
    /// Interaction logic for DataInputsOutputsView.xaml
    /// </summary>
    public partial class DataInputsOutputsView : UserControl, IDataInputsOutputsView
    {
        #region Constructors

        public DataInputsOutputsView()
        {
            InitializeComponent();
        }
        #endregion

        #region IDataInputsOutputsView Members

        /// <summary>
        /// Setting Model replaces any DataContext inherited from a parent element, so bindings
        /// inside this control resolve against the assigned model.
        /// </summary>
        public object Model
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        #endregion
    }
}
