/*
 * Code-behind for the run-job options control. Model is simply its DataContext, so whatever is
 * assigned becomes the binding source for the XAML; RunJobVariablesDialogPresenter assigns itself
 * here.
 */
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.IntegrationServers.Views.RunJobVariablesView
{
	/// <summary>
	/// Interaction logic for RunJobOptionsView.xaml
	/// </summary>
	public partial class RunJobOptionsView : UserControl, IRunJobOptionsView
	{
		public RunJobOptionsView()
		{
			this.InitializeComponent();
		}

		public new object Model
		{
			get
			{
				return DataContext;
			}
			set
			{
				DataContext = value;
			}
		}
	}
}
