/*
 * Row model for one command permission bit and its current access setting. Description, job type
 * and bit come straight from PermissionInfo. SettingText and SettingIcon are derived from Setting,
 * so changing Setting raises change notifications for all three names and bound text and icons
 * refresh together.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Views.ServerSecurityView
{
    public class ServerPermissionPM : IServerPermissionPM, INotifyPropertyChanged
    {
        #region Property Events

        /// <summary>
        /// These names must match the property names, because a binding listens for them when
        /// FirePropertyChanged is raised.
        /// </summary>
        public const string SettingPropertyName = "Setting";
        public const string SettingIconPropertyName = "SettingIcon";
        public const string SettingTextPropertyName = "SettingText";

        #endregion

        #region Static Properties

        private static ImageSource InheritIcon;
        private static ImageSource GrantIcon;
        private static ImageSource DenyIcon;
        private static ImageSource UnknownIcon;

        #endregion

        #region Static Methods

        /// <summary>
        /// Loads the inherit, grant and deny icons into static fields shared by every row. An icon
        /// that is already set is left alone, so repeated calls are harmless.
        /// </summary>
        public static void InitializeIcons(IIconService svcIcons)
        {
            if (InheritIcon == null) { InheritIcon = svcIcons.GetActionIcon("PermissionInherit16.png"); }
            if (GrantIcon == null) { GrantIcon = svcIcons.GetActionIcon("PermissionGrant16.png"); }
            if (DenyIcon == null) { DenyIcon = svcIcons.GetActionIcon("PermissionDeny16.png"); }
        }

        #endregion

        #region Properties

        public ICommandPermBitInfo PermissionInfo { get; set; }

        #endregion

        #region IServerPermissionPM Members

        /// <summary>
        /// Reads through PermissionInfo, as Description and JobType do, so PermissionInfo must be
        /// assigned before the row is shown.
        /// </summary>
        public DMSCmdPermBit Type { get { return PermissionInfo.CommandPermBit; } }

        DMSSecurityAccessValue _setting;
        /// <summary>
        /// Setting the same value raises nothing. A real change raises Setting, then SettingIcon,
        /// then SettingText.
        /// </summary>
        public DMSSecurityAccessValue Setting
        {
            get { return _setting; }
            set
            {
                if (_setting == value)
                {
                    return;
                }
                _setting = value;

                FirePropertyChanged(SettingPropertyName);
                FirePropertyChanged(SettingIconPropertyName);
                FirePropertyChanged(SettingTextPropertyName);
            }
        }

        /// <summary>
        /// Settings without a resource text fall back to the enum member's name.
        /// </summary>
        public string SettingText
        {
            get
            {
                switch (Setting)
                {
                    case DMSSecurityAccessValue.Unknown:
                        return Resources.ServerPermissionPMUnknown;
                    case DMSSecurityAccessValue.GrantAccess:
                        return Resources.ServerPermissionPMGrant;
                    case DMSSecurityAccessValue.DenyAccess:
                        return Resources.ServerPermissionPMDeny;
                    case DMSSecurityAccessValue.InheritedValue:
                        return Resources.ServerPermissionPMInherit;
                }
                return Setting.ToString();
            }
        }

        /// <summary>
        /// Settings without a matching case return null, and so show no icon.
        /// </summary>
        public ImageSource SettingIcon
        {
            get
            {
                switch (Setting)
                {
                    case DMSSecurityAccessValue.Unknown:
                        return UnknownIcon;
                    case DMSSecurityAccessValue.GrantAccess:
                        return GrantIcon;
                    case DMSSecurityAccessValue.DenyAccess:
                        return DenyIcon;
                    case DMSSecurityAccessValue.InheritedValue:
                        return InheritIcon;
                }
                return null;
            }
        }

        public string Description { get { return PermissionInfo.CommandPermBitDesc; } }
        public string JobType { get { return PermissionInfo.JobTypeDesc; } }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
