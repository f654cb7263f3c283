/*
 * Wraps one security account descriptor for display, exposing its name, account type and an icon.
 * The icons are static and shared by all instances. InitializeIcons loads them, and until it has
 * run Icon returns null.
 */
using System;
using System.Windows;
using System.Windows.Media;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.IntegrationServers.Views.ServerSecurityView
{
    public class ParticipantPM : IParticipantPM
    {
        #region Static Properties

        private static ImageSource UserIcon;
        private static ImageSource GroupIcon;

        #endregion

        #region Static Methods

        /// <summary>
        /// Each icon is loaded only while still unset, so repeated calls reload nothing.
        /// </summary>
        public static void InitializeIcons(IIconService svcIcons)
        {
            if (UserIcon == null)
            {
                UserIcon = svcIcons.GetIcon(@"AuthServer\User16.png");
            }
            if (GroupIcon == null)
            {
                GroupIcon = svcIcons.GetIcon(@"AuthServer\UserGroup16.png");
            }
        }

        #endregion

        #region IParticipantPM Members

        public IDMSSecurityAccountDescriptor Participant { get; set; }

        /// <summary>
        /// This property, Icon and Name all read through Participant, so Participant must be set
        /// before any of them is used.
        /// </summary>
        public DMSSecurityAccountType Type { get { return Participant.Type; } }

        public bool IsNew { get; set; }

        /// <summary>
        /// Account types other than a user or a user group get no icon.
        /// </summary>
        public ImageSource Icon
        {
            get
            {
                switch (Participant.Type)
                {
                    case DMSSecurityAccountType.User:
                        return UserIcon;

                    case DMSSecurityAccountType.UserGroup:
                        return GroupIcon;
                }

                return null;
            }
        }


        public string Name { get { return Participant.AccountName; } }

        #endregion
    }
}
