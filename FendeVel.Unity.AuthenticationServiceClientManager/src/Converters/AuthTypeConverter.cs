/*
 * Turns auth entities into either an icon or a localized type label for one-way WPF bindings.
 * Convert picks a branch by the binding's exact target type, ImageSource or string. Both branches
 * then test concrete Auth types and IAuthServer interfaces in the same fixed order, so an object
 * that passes several tests gets the first one's result. Unknown values and unknown target types
 * throw rather than fall back.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FendeVel.Iom.AuthServer;
using FendeVel.Unity.AuthenticationServiceClientManager.Properties;
using FendeVel.Unity.Common.Objects.AuthServer;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Converters
{
	public class AuthTypeConverter : IValueConverter
	{

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null source yields null for either target, so an empty binding shows nothing
			// instead of throwing.
			if (value == null)
			{
				return null;
			}

			if (targetType == typeof(ImageSource))
			{
				// Icon size defaults to 16, and a non-string parameter also keeps that default;
				// any other string throws.
				string size = "16";
				var p = parameter as string;
				if (p != null)
				{
					if ("16" == p || "24" == p || "32" == p)
					{
						size = p;
					}
					else
					{
						throw new ArgumentException("parameter must be 16, 24, or 32");
					}
				}

				string iconName;
				if (value is AuthSubject || value is IAuthServerUser)
				{
					iconName = "User";
				}
				else if (value is AuthGroup || value is IAuthServerGroup)
				{
					iconName = "UserGroup";
				}
				else if (value is AuthMap || value is IAuthServerSharedLogin)
				{
					iconName = "SharedLogin";
				}
				else if (value is AuthDomain)
				{
					iconName = "AuthenticationDomain";
				}
				else if (value is AuthPrincipal || value is IAuthServerPrincipal)
				{
					iconName = "Login";
				}
				else
				{
					throw new ArgumentException("value is wrong type: " + value.GetType());
				}

				// Example: an AuthGroup with parameter "24" loads
				// images/AuthServer/UserGroup24.png from the Unity.Common assembly's resources.
				string relativeUri = "AuthServer/" + iconName + size + ".png";
				var uri = new Uri("pack://application:,,,/Unity.Common;component/images/" + relativeUri);
				return BitmapFrame.Create(uri);
			}
			if (targetType == typeof(string))
			{
				if (value is AuthSubject || value is IAuthServerUser)
				{
					return Resources.AuthTypeConverterUser;
				}
				if (value is AuthGroup || value is IAuthServerGroup)
				{
					return Resources.AuthTypeConverterGroup;
				}
				if (value is AuthMap || value is IAuthServerSharedLogin)
				{
					return Resources.AuthTypeConverterSharedLogin;
				}
				if (value is AuthDomain)
				{
					return Resources.AuthTypeConverterDomain;
				}
				if (value is AuthPrincipal || value is IAuthServerPrincipal)
				{
					return Resources.AuthTypeConverterLogin;
				}
				throw new ArgumentException("value is wrong type: " + value.GetType());
			}

			// Target types are compared exactly, so a binding whose target property is typed
			// object ends up here.
			throw new InvalidOperationException("The target must be an ImageSource or string");
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
