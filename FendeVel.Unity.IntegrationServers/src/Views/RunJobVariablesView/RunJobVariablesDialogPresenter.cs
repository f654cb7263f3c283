/*
 * Presenter for the run-job dialog, which shows the variable list next to a save-statistics
 * option. The constructor configures the inner variable presenter for editing run values, sets the
 * OK button's text from a resource, and seeds IsSaveJobStats from the application settings.
 * Variables passes through to the inner presenter, and every real change to IsSaveJobStats is
 * written back to the settings.
 */
using FendeVel.Framework.Commands;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Views.RunJobVariablesView;
using Microsoft.Practices.Unity;
using System.Collections.ObjectModel;

namespace FendeVel.Unity.IntegrationServers.Views.RunJobVariablesView
{
	public class RunJobVariablesDialogPresenter : AbstractDialogPresenter, IRunJobVariablesDialogPresenter
	{
		private IRunJobVariablesPresenter _presenter;
		private bool _isSaveJobStats;
		private object _variableContent;

		public RunJobVariablesDialogPresenter(IUnityContainer container, IRunJobVariablesPresenter presenter, IRunJobOptionsView optionView)
			: base(container)
		{
			this.OK.Text = Resources.RunJobVariablesDialogPresenterRunText;
			_presenter = presenter;

			presenter.IsEditable = true;
			presenter.IsValueVisible = true;
			presenter.IsDescriptionVisible = false;
			presenter.IsExternalUseVisible = false;
			presenter.IsDeleteVisible = false;
			presenter.IsClearVisible = true;

			VariableContent = presenter.View;

			// The options view binds to this presenter, so VariableContent and IsSaveJobStats
			// reach the XAML through its DataContext.
			optionView.Model = this;
			Content = optionView;

			IsSaveJobStats = Settings.Default.SaveCompletionStatistics;
		}

		public ObservableCollection<FendeVel.Unity.Common.Objects.IDmsVariableNameValuePair> Variables
		{
			get
			{
				return _presenter.Variables;
			}
			set
			{
				_presenter.Variables = value;
			}
		}

		public bool IsSaveJobStats
		{
			get
			{
				return _isSaveJobStats;
			}
			set
			{
				if (_isSaveJobStats == value)
					return;

				_isSaveJobStats = value;
				// Writes to the settings object in memory. The equality check above skips both
				// this write and the PropertyChanged event when the value is unchanged.
				Settings.Default.SaveCompletionStatistics = value;
				FirePropertyChanged("IsSaveJobStats");
			}
		}

		public object VariableContent
		{
			get
			{
				return _variableContent;
			}
			set
			{
				if (_variableContent == value)
					return;

				_variableContent = value;
				FirePropertyChanged("VariableContent");
			}
		}
	}
}
