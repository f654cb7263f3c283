/*
 * Code-behind for the combined inputs and outputs view. Model reads and writes DataContext, and
 * VariablesInputsOutputsPresenter assigns itself there, so the view's bindings resolve against
 * that presenter and its InputVariablesContent and OutputVariablesContent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Controls.MultiSelector;


namespace FendeVel.Unity.IntegrationServers.Views.VariablesInputsOutputsView
{
    /// <summary>
    /// Interaction logic for VariablesInputsOutputsView.xaml
    /// </summary>
    public partial class VariablesInputsOutputsView :
        UserControl, IVariablesInputsOutputsView
    {
        #region Constructors

        public VariablesInputsOutputsView()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public Object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
        #endregion
    }
}
