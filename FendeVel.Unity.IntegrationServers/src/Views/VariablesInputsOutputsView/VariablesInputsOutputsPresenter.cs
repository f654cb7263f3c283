/*
 * Combines two variable-list presenters in one view, one for input variables and one for output
 * variables. The constructor makes itself the view's model and sets up the input presenter for
 * entering values, with delete hidden and clear and value shown. It sets up the output presenter
 * as read-only with no toolbar. It then exposes each sub-presenter's View as content for the outer
 * view. InputVariables, OutputVariables and IsEditable pass straight through to the
 * sub-presenters, so their state lives there and not here. Dispose disposes both sub-presenters.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Collections.ObjectModel;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.IntegrationServers.Views.RunJobVariablesView;

using Microsoft.Practices.Composite.Events;


namespace FendeVel.Unity.IntegrationServers.Views.VariablesInputsOutputsView
{
    public class VariablesInputsOutputsPresenter:
        IVariablesInputsOutputsPresenter, IDisposable,
        INotifyPropertyChanged
    {
        private static readonly string InputVariablesContentPropertyName = "InputVariablesContent";
        private static readonly string OutputVariablesContentPropertyName = "OutputVariablesContent";

        #region Private Members

        private IVariablesInputsOutputsView         _view;
        private IRunJobVariablesPresenter           _inputVariablesPresenter;
        private IRunJobVariablesPresenter           _outputVariablesPresenter;
        private Object                              _inputVariablesContent;
        private Object                              _outputVariablesContent;
        #endregion

        #region Constructors

        public VariablesInputsOutputsPresenter(
            IVariablesInputsOutputsView view,
            IRunJobVariablesPresenter inputVariablesPresenter,
            IRunJobVariablesPresenter outputVariablesPresenter
            )
        {
            _view = view;
            _view.Model = this;
            // Both arguments have the same interface type; only their constructor order decides
            // which one serves inputs and which serves outputs.
            _inputVariablesPresenter = inputVariablesPresenter;
            _outputVariablesPresenter = outputVariablesPresenter;

            // Set View Modes for Presenters
            _inputVariablesPresenter.IsDeleteVisible = false;
            _inputVariablesPresenter.IsClearVisible = true;
            _inputVariablesPresenter.IsValueVisible = true;
            _inputVariablesPresenter.IsDescriptionVisible = false;
            _inputVariablesPresenter.IsExternalUseVisible = false;
            _inputVariablesPresenter.IsHintVisible = false;

            _outputVariablesPresenter.IsToolbarVisible = false;
            _outputVariablesPresenter.IsDescriptionVisible = false;
            _outputVariablesPresenter.IsExternalUseVisible = false;
            _outputVariablesPresenter.IsHintVisible = false;
            // Output rows cannot be edited, and IsEditable on this class only ever touches the
            // input presenter.
            _outputVariablesPresenter.IsEditable = false;

            // The sub-presenters' views are captured once here; the private setters are not called
            // anywhere else in this class.
            InputVariablesContent = _inputVariablesPresenter.View;
            OutputVariablesContent = _outputVariablesPresenter.View;

        }

        #endregion

        #region Properties

        public Object View
        {
            get { return _view as Object; }
        }

        public ObservableCollection<IDmsVariableNameValuePair> InputVariables
        {
            get
            {
                return _inputVariablesPresenter.Variables;
            }
            set
            {
                _inputVariablesPresenter.Variables = value;
            }
        }

        public ObservableCollection<IDmsVariableNameValuePair> OutputVariables
        {
            get
            {
                return _outputVariablesPresenter.Variables;
            }
            set
            {
                _outputVariablesPresenter.Variables = value;
            }
        }

        public Object InputVariablesContent
        {
            get { return _inputVariablesContent; }
            private set
            {
                _inputVariablesContent = value;
                // An empty property name in PropertyChangedEventArgs tells WPF bindings that every
                // property of this object may have changed, so they all get read again.
                FirePropertyChanged("");  // Just in case
            }
        }

        public Object OutputVariablesContent
        {
            get { return _outputVariablesContent; }
            private set
            {
                _outputVariablesContent = value;
                FirePropertyChanged("");  // Just in case
            }
        }

        #region Inerited Methods

        public bool IsEditable
        {
            // Reads and writes only the input presenter's flag; the output presenter keeps the
            // false value set in the constructor.
            get { return _inputVariablesPresenter.IsEditable; }
            set { _inputVariablesPresenter.IsEditable = value; }
        }

        public void Dispose()
        {
            // Disposes the sub-presenters, input first and then output; the view is not disposed
            // here.
            _inputVariablesPresenter.Dispose();
            _outputVariablesPresenter.Dispose();
        }

        #endregion
        #endregion

        #region Methods

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            // Raises PropertyChanged only when there are subscribers.
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        #endregion
    }
}
