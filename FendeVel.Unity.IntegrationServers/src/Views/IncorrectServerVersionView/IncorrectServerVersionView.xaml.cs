/*
 * Hosts the XAML-defined user control that implements IIncorrectServerVersionView; its constructor
 * only loads the markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.IntegrationServers.Views.IncorrectServerVersionView
{
    /// <summary>
    /// Interaction logic for IncorrectServerVersionView.xaml
    /// </summary>
    public partial class IncorrectServerVersionView : UserControl, IIncorrectServerVersionView
  {
    public IncorrectServerVersionView()
		{
			this.InitializeComponent();
		}

	}
}
