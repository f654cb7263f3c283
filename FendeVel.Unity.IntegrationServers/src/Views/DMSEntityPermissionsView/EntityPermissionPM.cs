using System;
using System.ComponentModel;
using System.Windows.Media;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityPermissionsView
{
	/// <summary>
	/// Row model for one access control element, exposing its account and grant or deny setting for
	/// display.
	/// </summary>
	public class EntityPermissionPM : IEntityPermissionPM, INotifyPropertyChanged
	{
		/// <summary>
		/// OnPropertyChange for AccountName.
		/// </summary>
		public const string AccountNamePropertyName = "AccountName";

		/// <summary>
		/// OnPropertyChange for AccountIcon.
		/// </summary>
		public const string AccountIconPropertyName = "AccountIcon";

		/// <summary>
		/// OnPropertyChange for AccountType.
		/// </summary>
		public const string AccountTypePropertyName = "AccountType";

		/// <summary>
		/// OnPropertyChange for AccountDescription.
		/// </summary>
		public const string AccountDescriptionPropertyName = "AccountDescription";

		/// <summary>
		/// OnPropertyChange for SettingIcon.
		/// </summary>
		public const string SettingIconPropertyName = "SettingIcon";

		/// <summary>
		/// OnPropertyChange for SettingText.
		/// </summary>
		public const string SettingTextPropertyName = "SettingText";

		private static ImageSource UserIcon;
		private static ImageSource GroupIcon;
		private static ImageSource GrantIcon;
		private static ImageSource DenyIcon;

		private IDMSSecurityACElement _element;

		/// <summary>
		/// Initialize the icons
		/// </summary>
		/// <param name="svcIcons">PM Icon service</param>
		public static void InitializeIcons(IIconService svcIcons)
		{
			// Icons are static and loaded once; later calls with another service keep the first
			// icons. Must run before any row is displayed, or the icon properties return null.
			if (UserIcon == null) UserIcon = svcIcons.GetIcon("AuthServer\\User16.png");
			if (GroupIcon == null) GroupIcon = svcIcons.GetIcon("AuthServer\\UserGroup16.png");
			if (GrantIcon == null) GrantIcon = svcIcons.GetActionIcon("PermissionGrant16.png");
			if (DenyIcon == null) DenyIcon = svcIcons.GetActionIcon("PermissionDeny16.png");
		}

		/// <summary>
		/// Access control element
		/// </summary>
		public IDMSSecurityACElement Element
		{
			get { return _element; }
			set
			{
				// Reference comparison only, so assigning an equal but distinct element still
				// raises the notifications.
				if (ReferenceEquals(_element, value)) return;
				_element = value;
				// Only the account-derived properties are raised here; SettingIcon and SettingText
				// also depend on the element but are not refreshed when it is replaced.
				FirePropertyChanged(AccountNamePropertyName);
				FirePropertyChanged(AccountDescriptionPropertyName);
				FirePropertyChanged(AccountIconPropertyName);
				FirePropertyChanged(AccountTypePropertyName);
			}
		}

		/// <summary>
		/// Returns the access setting
		/// </summary>
		public DMSSecurityAccessValue Setting
		{
			// Throws if Element has not been set yet.
			get { return _element.Permission; }
			set 
			{
				// Writes through to the shared element, so any other holder of the same element
				// sees the new permission.
				if (_element.Permission == value) return;
				_element.Permission = value;
				FirePropertyChanged(SettingIconPropertyName);
				FirePropertyChanged(SettingTextPropertyName);
			}
		}

		/// <summary>
		/// Returns the permission text
		/// </summary>
		public string SettingText
		{
			get
			{
				switch (Setting)
				{
					case DMSSecurityAccessValue.Unknown:
						return Resources.EntityPermissionPMUnknown;

					case DMSSecurityAccessValue.Grant:
						return Resources.EntityPermissionPMGrant;

					case DMSSecurityAccessValue.Deny:
						return Resources.EntityPermissionPMDeny;
				}

				// Values outside the three handled cases fall back to the enum name rather than a
				// localized string.
				return Setting.ToString();
			}
		}

		/// <summary>
		/// Returns the permission icon if any
		/// </summary>
		public ImageSource SettingIcon
		{
			get
			{
				switch (Setting)
				{
					case DMSSecurityAccessValue.Grant:
						return GrantIcon;

					case DMSSecurityAccessValue.Deny:
						return DenyIcon;
				}

				// Unknown and any other setting show no icon.
				return null;
			}
		}

		/// <summary>
		/// Returns the account icon
		/// </summary>
		public ImageSource AccountIcon
		{
			get
			{
				switch (Element.AccountDescriptor.Type)
				{
					case DMSSecurityAccountType.Group:
						return GroupIcon;

					case DMSSecurityAccountType.User:
						return UserIcon;
				}

				// Account types other than Group and User get no icon.
				return null;
			}
		}

		/// <summary>
		/// Returns the account type
		/// </summary>
		public DMSSecurityAccountType AccountType
		{
			get { return Element.AccountDescriptor.Type; }
		}

		/// <summary>
		/// Returns the account name
		/// </summary>
		public string AccountName
		{
			get { return Element.AccountDescriptor.AccountName; }
		}

		/// <summary>
		/// Returns the account description
		/// </summary>
		public string AccountDescription
		{
			get { return Element.AccountDescriptor.AccountDescription; }
		}

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;
		private void FirePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
