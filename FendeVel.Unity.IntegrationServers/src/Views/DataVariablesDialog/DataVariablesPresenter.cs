/*
 * Combines a data input/output presenter and a variables input/output presenter into one tabbed
 * view. Each child view goes on its own TabItem, built once in the constructor but not yet added.
 * The IsDataVisible and IsVariablesVisible setters add or remove those tabs, so tab order follows
 * the order in which each is first set to true. The other properties forward to the matching child
 * presenter, and Dispose passes on to both.
 */
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Views.DataInputsOutputsView;
using FendeVel.Unity.IntegrationServers.Views.VariablesInputsOutputsView;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace FendeVel.Unity.IntegrationServers.Views.DataVariablesDialog
{

    public class DataVariablesPresenter : IDataVariablesPresenter
    {
        private IDataVariablesView _view;
        private IDataInputsOutputsPresenter _dataPresenter;
        private IVariablesInputsOutputsPresenter _variablesPresenter;
        private TabItem _dataTab;
        private TabItem _variablesTab;
        /// <summary>
        /// Last value pushed to both children; the getter reads this field, not the children.
        /// </summary>
        private bool _bIsEditable;

        public DataVariablesPresenter(IDataVariablesView view, IDataInputsOutputsPresenter dataPresenter, IVariablesInputsOutputsPresenter variablesPresenter)
        {
            _view = view;
            _dataPresenter = dataPresenter;
            _variablesPresenter = variablesPresenter;

            _dataTab = new TabItem();
            _dataTab.Header = Properties.Resources.DataVariablesPresenterDataIOText;
            _dataTab.Content = _dataPresenter.View;

            _variablesTab = new TabItem();
            _variablesTab.Header = Properties.Resources.DataVariablesPresenterVariablesIOText;
            _variablesTab.Content = _variablesPresenter.View;
        }

        public Object View { get { return _view; } }
        /// <summary>
        /// Editing is pushed to both children even while a tab is hidden, so a tab added later
        /// already has the right state.
        /// </summary>
        public bool IsEditable
        {
            get { return _bIsEditable; }
            set
            {
                _bIsEditable = value;
                _dataPresenter.IsEditable = value;
                _variablesPresenter.IsEditable = value;
            }
        }

        public ObservableCollection<IDmsVariableNameValuePair> InputVariables
        {
            get
            {
                return _variablesPresenter.InputVariables;
            }
            set
            {
                _variablesPresenter.InputVariables = value;
            }
        }
        public ObservableCollection<IDmsVariableNameValuePair> OutputVariables
        {
            get
            {
                return _variablesPresenter.OutputVariables;
            }
            set
            {
                _variablesPresenter.OutputVariables = value;
            }
        }

        public IDmsRtDataTable InputData
        {
            get
            {
                return _dataPresenter.InputData;
            }
            set
            {
                _dataPresenter.InputData = value;
            }
        }
        public IDmsRtDataTable OutputData
        {
            get
            {
                return _dataPresenter.OutputData;
            }
            set
            {
                _dataPresenter.OutputData = value;
            }
        }

        /// <summary>
        /// Replaces the outputs with new empty objects rather than clearing the old ones, so
        /// anything still holding the previous table or collection keeps its contents.
        /// </summary>
        public void ClearOutputs()
        {
            OutputData = DmsRtDataTable.CreateEmptyDataTable();
            OutputVariables = new ObservableCollection<IDmsVariableNameValuePair>();
        }

        /// <summary>
        /// Visibility is the tab's presence in the view, checked against the TabItem created in the
        /// constructor.
        /// </summary>
        public bool IsVariablesVisible
        {
            get
            {
                return _view.ContainsTab(_variablesTab);
            }
            set
            {
                // AddTab does not check first, so the tab is added only while it is absent.
                if (value)
                {
                    if (!_view.ContainsTab(_variablesTab))
                        _view.AddTab(_variablesTab);
                }
                else
                {
                    _view.RemoveTab(_variablesTab);
                }
            }
        }
        public bool IsDataVisible
        {
            get
            {
                return _view.ContainsTab(_dataTab);
            }
            // Same guard as for the variables tab, so setting true twice leaves a single tab.
            set
            {
                if (value)
                {
                    if (!_view.ContainsTab(_dataTab))
                        _view.AddTab(_dataTab);
                }
                else
                {
                    _view.RemoveTab(_dataTab);
                }
            }
        }

        /// <summary>
        /// Leaves the view and its tabs alone; only the two child presenters are disposed.
        /// </summary>
        public void Dispose()
        {
            _dataPresenter.Dispose();
            _variablesPresenter.Dispose();
        }
    }
}
