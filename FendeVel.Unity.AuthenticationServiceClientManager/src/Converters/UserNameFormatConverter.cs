/*
 * Maps a domain's two login-name flags to one of three localized format labels, and maps those
 * labels back to flags. Whether the name is part of the login is checked first. If it is not, the
 * UPN flag is ignored and the label is user-name-only. Otherwise the UPN flag chooses between the
 * principal-name label and the down-level label.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using FendeVel.Iom.AuthServer;
using FendeVel.Unity.AuthenticationServiceClientManager.Properties;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Converters
{
	public class UserNameFormatConverter : IValueConverter, IMultiValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var domain = value as AuthDomain;

			// Anything other than an AuthDomain bound to a string target yields null.
			if (domain == null || targetType != typeof(string))
			{
				return null;
			}

			if (domain.IsPartOfLogin == false)
			{
				return Resources.UserNameFormatConverterUserNameOnly;
			}

			if (domain.IsUpnFormat)
			{
				return Resources.UserNameFormatConverterUserPrincipalName;
			}

			return Resources.UserNameFormatConverterDownLevelLogonName;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (targetType != typeof (string))
			{
				return null;
			}
			// Values must arrive in the order IsPartOfLogin, IsUpnFormat; a null or non-bool value
			// in either slot yields null.
			bool? isPartOfLogin = values[0] as bool?;
			bool? isUpnFormat = values[1] as bool?;

			if (!isPartOfLogin.HasValue || !isUpnFormat.HasValue)
			{
				return null;
			}

			if (isPartOfLogin.Value == false)
			{
				return Resources.UserNameFormatConverterUserNameOnly;
			}

			if (isUpnFormat.Value)
			{
				return Resources.UserNameFormatConverterUserPrincipalName;
			}

			return Resources.UserNameFormatConverterDownLevelLogonName;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			string format = value as string;
			if (format == null)
			{
				return null;
			}

			// Each label maps back to its flag pair, for example the down-level label gives {true,
			// false}; text that matches no label returns two nulls.
			var retVal = new object[2];
			if (Resources.UserNameFormatConverterUserNameOnly == format)
			{
				retVal[0] = false;
				retVal[1] = false;
			}
			else if (Resources.UserNameFormatConverterUserPrincipalName == format)
			{
				retVal[0] = true;
				retVal[1] = true;
			}
			else if (Resources.UserNameFormatConverterDownLevelLogonName == format)
			{
				retVal[0] = true;
				retVal[1] = false;
			}

			return retVal;
		}
	}
}
