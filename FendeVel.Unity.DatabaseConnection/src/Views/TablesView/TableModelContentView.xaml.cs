/*
 * Hosts any content through its ContentPresenter, with Content forwarding straight to it. It
 * raises ViewLoaded with empty arguments each time UserControl_Loaded runs, which WPF may repeat
 * whenever the control is loaded again.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
	/// <summary>
	/// Interaction logic for TableModelContentView.xaml
	/// </summary>
	public partial class TableModelContentView : UserControl, ITableModelContentView
	{
		public TableModelContentView()
		{
			InitializeComponent();
		}

		public object Content
		{
			get { return this.ContentPresenter.Content; }
			set { this.ContentPresenter.Content = value; }
		}

		public event EventHandler ViewLoaded;

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (this.ViewLoaded != null)
			{
				this.ViewLoaded(this, EventArgs.Empty);
			}
		}
	}
}
