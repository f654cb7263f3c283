using System.Windows.Controls;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.UserMembershipDialog
{
	/// <summary>
	/// Interaction logic for UserMembershipDialogView.xaml
	/// </summary>
	public partial class UserMembershipDialogView : UserControl, IUserMembershipDialogView
	{
		/// <summary>
		/// Plain view whose tab control binds to the presenter's Tabs list through the Model data
		/// context.
		/// </summary>
		public UserMembershipDialogView()
		{
			InitializeComponent();
		}

		#region IUserMembershipDialogView Members

		/// <summary>
		/// Gets or sets the view's data context.
		/// </summary>
		public object Model
		{
			get { return DataContext; }
			set { DataContext = value; }
		}

		#endregion		
	}
}
