/*
 * Contract for resolving WPF ImageSource icons by relative path, by a type name and size string,
 * by entity or locale, and for locales and QKBs in normal or large form.
 */
using System.Windows.Media;

namespace FendeVel.Unity.QualityKnowledgeBases.Services {
	using Objects;
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Provides a some helpful methods to get image sources
	/// </summary>
	public interface IQKBIconService {
		ImageSource GetIcon(string relativePath);
		ImageSource GetActionIcon(string relativePath);
		ImageSource GetTypeIcon(string type, string size);
		ImageSource GetTypeIcon(IQKBEntity entity);
		ImageSource GetTypeIcon(IQKBEntity entity, bool ignoreLock);
		ImageSource GetTypeIcon(string type, IQKBLocale locale);
		ImageSource GetNewIcon(string type, string size);

        ImageSource GetLocaleIcon(IQKBLocale locale);
        /// <summary>
        /// The lock state is passed in because IQKBLocale has no lock property of its own.
        /// </summary>
        ImageSource GetBigLocaleIcon(IQKBLocale locale, bool isLocked);


        ImageSource GetQKBIcon(IDMSQKB qkb, bool isBig);
	}

}
