/*
 * Search contract over an IFindInView. Its options set case sensitivity, trimming, wrapping and
 * match style, ValuesGetter yields the strings for each item, and FindNext and FindPrevious return
 * a bool.
 */
using System;
using System.Collections.ObjectModel;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Services
{
	public interface IFindService
	{
		bool FindNext();

		bool FindPrevious();

		IFindInView FindInView { get; set; }

		Func<object, string[]> ValuesGetter { get; set; }

		FindStyles FindStyle { get; set; }

		bool IsCaseSensitive { get; set; }

		bool IsTrimmed { get; set; }

		bool Wrap { get; set; }

		string FindString { get; set; }

		ObservableCollection<string> PreviousFindStrings { get; }
	}
}
