/*
 * WPF value converter that turns a ParticipantFilter value into its localized display text and
 * turns that text back into the value, so a bound list can show readable filter choices.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Views.ServerSecurityView
{
    public class ParticipantFilterConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Anything that is not a ParticipantFilter, and any enum value without a text, converts to
        /// null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ParticipantFilter? filter = (value as ParticipantFilter?);
            if (filter == null || !filter.HasValue)
            {
                return null;
            }

            switch (filter.Value)
            {
                case ParticipantFilter.UsersAndGroups:
                    return Resources.ParticipantFilterConverterUsersAndGroups;
                case ParticipantFilter.Users:
                    return Resources.ParticipantFilterConverterUsers;
                case ParticipantFilter.Groups:
                    return Resources.ParticipantFilterConverterGroups;
            }

            return null;
        }

        /// <summary>
        /// Only an exact match with one of the three resource strings maps back to a filter value.
        /// Any other string or a non-string gives null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = (value as string);
            if (text == null)
            {
                return null;
            }

            if (text == Resources.ParticipantFilterConverterUsersAndGroups)
            {
                return ParticipantFilter.UsersAndGroups;
            }
            else if (text == Resources.ParticipantFilterConverterUsers)
            {
                return ParticipantFilter.Users;
            }
            else if (text == Resources.ParticipantFilterConverterGroups)
            {
                return ParticipantFilter.Groups;
            }

            return null;
        }

        #endregion
    }
}
