/*
 * Code-behind for the DMS job selection control, plus a value converter that picks row icons. The
 * control exposes its DataContext as Model and forwards the list's selection changes as
 * SelectionChanged events. A double-click on a row becomes a DefaultAction event carrying the
 * selected item. The converter maps a path entity to the server, folder or required-folder icon,
 * or to a per-type image in the Unity.Common assembly.
 */
using FendeVel.Unity.Common;
using FendeVel.Unity.Repository;
using Microsoft.Practices.Unity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FendeVel.Unity.IntegrationServers.Views.SelectDMSJob
{
	/// <summary>
	/// Interaction logic for SelectDMSJobDialogView.xaml
	/// </summary>
	public partial class SelectDMSJobDialogView : UserControl, ISelectDMSJobDialogView, ISelectionProvider
	{
		public SelectDMSJobDialogView()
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

		private void NameTextBox_Loaded(object sender, RoutedEventArgs e)
		{
			// Selecting all the text when the name box loads lets typing replace whatever text it
			// starts with.
			NameTextBox.SelectAll();
		}

		public event DefaultActionEventHandler DefaultAction;

		public new object SelectedItem
		{
			get
			{
				return list.SelectedItem;
			}
			set
			{
				list.SelectedItem = value;
			}
		}

		void listRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (DefaultAction != null)
			{
				DefaultAction(this, new DefaultActionEventArgs(list.SelectedItem));
				// The event is marked handled only when a listener exists, so an unobserved
				// double-click continues to bubble up.
				e.Handled = true;
			}
		}

		private void list_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, new SelectionEventArgs(this.SelectedItems));
		}

		public event SelectionEventHandler SelectionChanged;

		public System.Collections.IList SelectedItems
		{
			get
			{
				return list.SelectedItems;
			}
			set
			{
				// The setter throws; callers change the selection through the list's own
				// collection returned by the getter.
				throw new System.NotSupportedException();
			}
		}
	}

	public class ServerEntityTypeToIconConverter : System.Windows.Data.IValueConverter
	{
		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
				return null;

			Common.Objects.IDMSPathEntity entity = value as Common.Objects.IDMSPathEntity;
			if (entity == null)
				return null;

			// Root paths are checked before Type, so a root entity gets the server icon whatever
			// its type. Folders then follow the same slash rule as IndentedFolderPM.Icon.
			if (entity.Path.IsRootFolderPathURL())
				return SelectDMSJobDialogPresenter.ServerIcon;
			else if (entity.Type == "Folder")
			{
				if (entity.Path.Path.Contains('/'))
					return SelectDMSJobDialogPresenter.FolderIcon;
				else
					return SelectDMSJobDialogPresenter.RequiredFolderIcon;
			}
			else
			{
				// For an entity whose Type is "Job", the relative part is Types/Job16.png under
				// the Unity.Common images folder.
				string uri = "Types/" + entity.Type + "16.png";
				string pack = "pack://application:,,,/Unity.Common;component/images/";

				try
				{
					// If loading the image throws an IOException, execution falls through to
					// return null, leaving the row without an icon.
					return System.Windows.Media.Imaging.BitmapFrame.Create(new System.Uri(pack + uri));
				}
				catch (System.IO.IOException)
				{
				}
			}

			return null;
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new System.NotSupportedException();
		}
	}
}
