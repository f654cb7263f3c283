/*
 * Searches the items of a view forward or backward from the current selection, then selects and
 * scrolls to the first item whose strings match. ValuesGetter supplies each item's strings; the
 * search text and every string go through the same case and trim transform before the matcher
 * chosen by FindStyle compares them. FindInView and ValuesGetter must be set first, or FindNext
 * and FindPrevious throw. At the end of the list, with Wrap on, the user is asked whether to
 * continue from the other end. Each search moves its text to the top of a short recent-strings
 * list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using FendeVel.Unity.AuthenticationServiceClientManager.Properties;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Services
{
  public class FindService : IFindService, INotifyPropertyChanged
  {
    /// <summary>
    /// Caps PreviousFindStrings; inserting an eleventh entry drops the oldest.
    /// </summary>
    private const int MaximumPreviousFindStrings = 10;
    private static readonly char[] Delimiters = " .,?/:;!&()".ToCharArray();

    public const string IsCaseSensitivePropertyName = "IsCaseSensitive";
    public const string IsTrimmedPropertyName = "IsTrimmed";
    public const string FindStylePropertyName = "FindStyle";
    public const string FindStringPropertyName = "FindString";
    public const string WrapPropertyName = "Wrap";

    private IUnityContainer _container;

    private FindStyles _findStyle;
    private bool _isCaseSensitive;
    private bool _isTrimmed;
    private bool _wrap;
    private string _findString;

    public FindService(IUnityContainer container)
    {
      _container = container;
      PreviousFindStrings = new ObservableCollection<string>();
      // Wrap starts on; no handler can be subscribed yet, so the change event reaches nobody.
      Wrap = true;
    }

    public IFindInView FindInView { get; set; }

    public Func<object, string[]> ValuesGetter { get; set; }

    public bool FindNext()
    {
      ValidateState();

      IMessageBoxService messageBoxService = _container.Resolve<IMessageBoxService>();
      // The cast requires the view to be a DependencyObject; the window it finds owns every
      // message box below.
      Window controlWindow = Window.GetWindow((DependencyObject)FindInView);
      if (string.IsNullOrEmpty(FindString))
      {
        messageBoxService.Show(controlWindow,
          Resources.FindServiceNoFindValueSpecifiedText,
          Resources.FindServiceFindNextTitle,
          MessageBoxButton.OK,
          MessageBoxImage.Exclamation);
        return false;
      }

      AddToPreviousFindStrings();

      // The search text gets the same transform as each item value, so when not case-sensitive
      // both sides are upper-cased before comparing.
      string preparedSearchString = TransformString(FindString);
      if (_findStyle == FindStyles.MatchWholeWord)
      {
        // The text is escaped so characters such as . or ( match literally, then wrapped in word
        // boundaries; for example "ab" becomes \bAB\b when not case-sensitive.
        preparedSearchString = @"\b" + Regex.Escape(preparedSearchString) + @"\b";
      }

      Func<string[], string, bool> matcher = GetMatcher();

      // With no selection start is -1, so the first pass covers the whole list and the wrap branch
      // is skipped. Example: with 5 items and index 2 selected, indexes 3 and 4 are searched
      // first, then 0 and 1 once the user agrees to wrap; the selected item itself is not
      // re-tested.
      int start = FindInView.SelectedItem != null ? FindInView.Items.IndexOf(FindInView.SelectedItem) : -1;
      if (Find(preparedSearchString, start + 1, FindInView.Items.Count, 1, matcher))
      {
        return true;
      }

      if (start != -1 && Wrap)
      {
        if (messageBoxService.Show(controlWindow,
          string.Format(Resources.FindServiceFindReachedEndOfListText, FindString),
          Resources.FindServiceFindNextTitle,
          MessageBoxButton.YesNo,
          MessageBoxImage.Question)
          != MessageBoxResult.Yes)
        {
          // Declining the wrap prompt returns without showing the not-found message.
          return false;
        }
        if (Find(preparedSearchString, 0, start, 1, matcher))
        {
          return true;
        }
      }

      messageBoxService.Show(controlWindow,
        string.Format(Resources.FindServiceNotFoundText, FindString),
        Resources.FindServiceFindNextTitle,
        MessageBoxButton.OK,
        MessageBoxImage.Exclamation);
      return false;
    }

    public bool FindPrevious()
    {
      ValidateState();

      IMessageBoxService messageBoxService = _container.Resolve<IMessageBoxService>();
      Window controlWindow = Window.GetWindow((DependencyObject)FindInView);
      if (string.IsNullOrEmpty(FindString))
      {
        messageBoxService.Show(controlWindow,
          Resources.FindServiceNoFindValueSpecifiedText,
          Resources.FindServiceFindPreviousTitle,
          MessageBoxButton.OK,
          MessageBoxImage.Exclamation);
        return false;
      }

      AddToPreviousFindStrings();

      string preparedSearchString = TransformString(FindString);
      if (_findStyle == FindStyles.MatchWholeWord)
      {
        preparedSearchString = @"\b" + Regex.Escape(preparedSearchString) + @"\b";
      }

      Func<string[], string, bool> matcher = GetMatcher();

      // With no selection start is Count, so the backward pass covers every item. Example: with 5
      // items and index 2 selected, indexes 1 and 0 are searched, then 4 and 3 on wrap, stopping
      // before the selected item.
      int start = FindInView.SelectedItem != null ? FindInView.Items.IndexOf(FindInView.SelectedItem) : FindInView.Items.Count;
      if (Find(preparedSearchString, start - 1, -1, -1, matcher))
      {
        return true;
      }

      if (start != FindInView.Items.Count && Wrap)
      {
        if (messageBoxService.Show(controlWindow,
          string.Format(Resources.FindServiceFindReachedBeginningOfListText, FindString),
          Resources.FindServiceFindPreviousTitle,
          MessageBoxButton.YesNo,
          MessageBoxImage.Question)
          != MessageBoxResult.Yes)
        {
          return false;
        }

        if (Find(preparedSearchString, FindInView.Items.Count - 1, start, -1, matcher))
        {
          return true;
        }
      }

      messageBoxService.Show(controlWindow,
        string.Format(Resources.FindServiceNotFoundText, FindString),
        Resources.FindServiceFindPreviousTitle,
        MessageBoxButton.OK,
        MessageBoxImage.Exclamation);
      return false;
    }

    public FindStyles FindStyle
    {
      get { return _findStyle; }
      set
      {
        // Each setter returns early on an equal value, so PropertyChanged fires only for real
        // changes.
        if (_findStyle == value)
        {
          return;
        }

        _findStyle = value;
        FirePropertyChanged(FindStylePropertyName);
      }
    }

    public bool IsCaseSensitive
    {
      get { return _isCaseSensitive; }
      set
      {
        if (_isCaseSensitive == value)
        {
          return;
        }

        _isCaseSensitive = value;
        FirePropertyChanged(IsCaseSensitivePropertyName);
      }
    }

    public bool IsTrimmed
    {
      get { return _isTrimmed; }
      set
      {
        if (_isTrimmed == value)
        {
          return;
        }

        _isTrimmed = value;
        FirePropertyChanged(IsTrimmedPropertyName);
      }
    }

    public bool Wrap
    {
      get { return _wrap; }
      set
      {
        if (_wrap == value)
        {
          return;
        }

        _wrap = value;
        FirePropertyChanged(WrapPropertyName);
      }
    }

    public string FindString
    {
      get { return _findString; }
      set
      {
        if (_findString == value)
        {
          return;
        }

        _findString = value;
        FirePropertyChanged(FindStringPropertyName);
      }
    }

    public ObservableCollection<string> PreviousFindStrings { get; private set; }

    public event PropertyChangedEventHandler PropertyChanged;

    private void FirePropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    private void ValidateState()
    {
      if (FindInView == null)
      {
        throw new InvalidOperationException("Cannot find when findable view is not set");
      }

      if (ValuesGetter == null)
      {
        throw new InvalidOperationException("Cannot find when values getter is not set");
      }
    }

    private void AddToPreviousFindStrings()
    {
      // Keeps the list most-recent-first without duplicates: an entry already at the top is left
      // alone, one further down moves to the top, and a new one is inserted at the top, with index
      // 10 dropped once the count exceeds 10. The raw FindString is stored, not the transformed
      // text.
      int specifiedIndex = PreviousFindStrings.IndexOf(FindString);
      if (specifiedIndex == 0)
      {
        return;
      }
      if (specifiedIndex > 0)
      {
        PreviousFindStrings.Move(specifiedIndex, 0);
      }
      else
      {
        PreviousFindStrings.Insert(0, FindString);
        if (PreviousFindStrings.Count > MaximumPreviousFindStrings)
        {
          PreviousFindStrings.RemoveAt(MaximumPreviousFindStrings);
        }
      }
    }

    /// <summary>
    /// Upper-casing happens before trimming; because both the search text and every item value pass
    /// through here, matching uses whichever option values are set at that moment.
    /// </summary>
    private string TransformString(string value)
    {
      if (!IsCaseSensitive)
      {
        value = value.ToUpper();
      }
      if (IsTrimmed)
      {
        value = value.Trim();
      }
      return value;
    }

    /// <summary>
    /// Any style not listed falls back to Contains.
    /// </summary>
    private Func<string[], string, bool> GetMatcher()
    {
      switch (_findStyle)
      {
        case FindStyles.Contains:
          return Contains;
        case FindStyles.BeginsWith:
          return BeginsWith;
        case FindStyles.MatchWholeWord:
          return MatchWholeWord;
        default:
          return Contains;
      }
    }
    /// <summary>
    /// Steps from start toward end by increment with end exclusive, so nothing is tested when start
    /// equals end; the first match is selected and scrolled into view.
    /// </summary>
    private bool Find(string search, int start, int end, int increment, Func<string[], string, bool> matcher)
    {
      for (int i = start; i != end; i += increment)
      {
        object item = FindInView.Items[i];
        string[] values = ValuesGetter(item);

        if (matcher(values, search))
        {
          FindInView.SelectedItem = item;
          FindInView.ScrollIntoView(item);
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// search is already a word-bounded pattern built in FindNext or FindPrevious; each value is
    /// transformed first, and the first matching value makes the item a hit.
    /// </summary>
    private bool MatchWholeWord(string[] values, string search)
    {
      foreach (string value in values)
      {
        if (Regex.Match(TransformString(value), search).Success)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Prefix test on each transformed value against the already transformed search text.
    /// </summary>
    private bool BeginsWith(string[] values, string search)
    {
      foreach (string value in values)
      {
        if (TransformString(value).StartsWith(search))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Substring test on each transformed value; true on the first value that contains the search
    /// text.
    /// </summary>
    private bool Contains(string[] values, string search)
    {
      foreach (string value in values)
      {
        if (TransformString(value).Contains(search))
        {
          return true;
        }
      }

      return false;
    }

  }//end class FindService
}
