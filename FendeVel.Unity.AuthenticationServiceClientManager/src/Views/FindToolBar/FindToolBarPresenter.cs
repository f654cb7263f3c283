/*
 * Drives a find toolbar. It owns the find service that does the searching and exposes that
 * service's find string, history and the Find Next, Find Previous and Find Options commands to the
 * toolbar view. Pressing Enter in the toolbar raises the view's DefaultAction, which runs Find
 * Next. AddInputBindings lets a host view trigger the same F3 and Shift+F3 gestures. The options
 * dialog is given this same service instance, so the options it sets apply to later searches.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.AuthenticationServiceClientManager.Properties;
using FendeVel.Unity.AuthenticationServiceClientManager.Services;
using FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.FindOptionsDialog;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.FindToolBar
{
	public class FindToolBarPresenter : IFindToolBarPresenter, INotifyPropertyChanged
	{
		#region Fields

		private IFindToolBarView _view;
		private IFindService _service;
		private IUnityContainer _container;

		#endregion

		#region Constructors

		public FindToolBarPresenter(IFindToolBarView view, IFindService service, IIconService svcIcons,
			IUnityContainer container)
		{
			_view = view;
			_service = service;
			_container = container;

			// All three commands start enabled. FindOptions has no key gesture, so
			// AddInputBindings binds only Find Next and Find Previous.
			FindOptions = new VisualCommand(ExecuteFindOptions, svcIcons.GetActionIcon("Options16.png"),
				Resources.FindToolBarPresenterFindOptionsToolTip) { IsEnabled = true };

			FindNext = new VisualCommand(ExecuteFindNext, Resources.FindToolBarPresenterFindNextText,
				svcIcons.GetActionIcon("FindNext16.png"), null, new KeyGesture(Key.F3)) { IsEnabled = true };

			FindPrevious = new VisualCommand(ExecuteFindPrevious, Resources.FindToolBarPresenterFindPreviousText,
				svcIcons.GetActionIcon("FindPrevious16.png"), null, new KeyGesture(Key.F3, ModifierKeys.Shift)) { IsEnabled = true };

			_view.Model = this;
			_view.DefaultAction += HandleDefaultAction;
		}

		#endregion

		#region Event Handlers

		private void HandleDefaultAction(object source, EventArgs e)
		{
			// Enter runs Find Next only while that command is enabled.
			if (FindNext.IsEnabled)
			{
				FindNext.Execute(null);
			}
		}

		#endregion

		#region IFindToolBarPresenter Members

		public object View
		{
			get { return _view; }
		}

		public IFindService FindService
		{
			get { return _service; }
		}

		/// <summary>
		/// A view that is not a UIElement is silently ignored. Each call adds new KeyBindings, so
		/// binding the same view twice duplicates them.
		/// </summary>
		public void AddInputBindings(object view)
		{
			var element = view as UIElement;

			if (element == null)
			{
				return;
			}

			element.InputBindings.Add(new KeyBinding(FindNext, FindNext.KeyGesture));
			element.InputBindings.Add(new KeyBinding(FindPrevious, FindPrevious.KeyGesture));
		}

		public string FindString
		{
			get { return _service.FindString; }
			set
			{
				// An equal value returns early, so PropertyChanged fires only on a real change.
				// The string lives in the service, so this property and FindService always read
				// the same value.
				if (_service.FindString == value)
				{
					return;
				}

				_service.FindString = value;

				FirePropertyChanged("FindString");
			}
		}

		public ObservableCollection<string> PreviousFindStrings
		{
			get { return _service.PreviousFindStrings; }
		}

		/// <summary>
		/// Gets the find options command.
		/// </summary>
		public VisualCommand FindOptions { get; private set; }

		/// <summary>
		/// Gets the find next command.
		/// </summary>
		public VisualCommand FindNext { get; private set; }

		/// <summary>
		/// Gets the find previous command.
		/// </summary>
		public VisualCommand FindPrevious { get; private set; }

		private void ExecuteFindOptions()
		{
			// The options dialog is resolved from the container on each click and handed this
			// presenter's find service before it is shown.
			IFindOptionsDialogPresenter findOptions = _container.Resolve<IFindOptionsDialogPresenter>();

			findOptions.FindService = _service;

			findOptions.Show();
		}

		private void ExecuteFindNext()
		{
			_service.FindNext();
		}

		private void ExecuteFindPrevious()
		{
			_service.FindPrevious();
		}

		#endregion
		
		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		private void FirePropertyChanged(string propertyName)
		{
			// With no subscribers PropertyChanged is null, and the notification is skipped.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
