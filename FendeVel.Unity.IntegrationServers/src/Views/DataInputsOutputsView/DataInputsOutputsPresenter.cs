/*
 * Combines two data presenters into one view model. The input table is editable, shows clear-all
 * and import-from-file tools, and keeps column sorting off. The output table is read-only and
 * sortable, with no toolbar. InputData and OutputData pass straight through to each presenter's
 * Data, and each child view is exposed as content for the host view to place. Dispose disposes
 * both child presenters.
 */
using System;
using System.ComponentModel;
using FendeVel.Unity.IntegrationServers.Views.DataInputsOutputsView;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using System.Windows.Controls;

namespace FendeVel.Unity.IntegrationServers.Views.DataInputsOutputsView
{
    public class DataInputsOutputsPresenter : IDataInputsOutputsPresenter
    {
        #region Variables

        private IDataInputsOutputsView _view;
        private IDataPresenter _inputDataPresenter;
        private IDataPresenter _outputDataPresenter;
        private Boolean bRegionsLoaded = false;
        #endregion
        #region Properties

        /// <summary>
        /// Returns the view given to the constructor, typed as object.
        /// </summary>
        public object View
        {
            get
            {
                return _view;
            }
        }

        /// <summary>
        /// Reads and writes go straight to the input presenter's Data, and this class raises no
        /// notification for them.
        /// </summary>
        public IDmsRtDataTable InputData
        {
            get
            {
                return _inputDataPresenter.Data;
            }
            set
            {
                _inputDataPresenter.Data = value;
            }
        }

        public IDmsRtDataTable OutputData
        {
            get
            {
                return _outputDataPresenter.Data;
            }
            set
            {
                _outputDataPresenter.Data = value;
            }
        }

        /// <summary>
        /// Must match the property name below, or bindings on InputDataContent will not update.
        /// </summary>
        private static readonly string InputDataContentPropertyName = "InputDataContent";
        private object _inputDataContent;
        public object InputDataContent
        {
            get
            {
                return _inputDataContent;
            }
            // Set only in the constructor. The event reaches bindings because the view's Model was
            // assigned before.
            private set
            {
                _inputDataContent = value;
                FirePropertyChanged(InputDataContentPropertyName);
            }
        }

        private static readonly string OutputDataContentPropertyName = "OutputDataContent";
        private object _outputDataContent;
        public object OutputDataContent
        {
            get
            {
                return _outputDataContent;
            }
            private set
            {
                _outputDataContent = value;
                FirePropertyChanged(OutputDataContentPropertyName);
            }
        }

        /// <summary>
        /// Exposes only the input presenter's editability. The output stays read-only whatever this
        /// is set to.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return _inputDataPresenter.IsEditable;
            }
            set
            {
                _inputDataPresenter.IsEditable = value;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DataInputsOutputsPresenter(IDataInputsOutputsView view, IDataPresenter inputPresenter, IDataPresenter outputPresenter)
        {
            _view = view;
            // The view gets this model before the content properties are set, so their
            // PropertyChanged events reach bindings that are already attached.
            _view.Model = this;
            _inputDataPresenter = inputPresenter;
            _outputDataPresenter = outputPresenter;
            // Input defaults are editable, with clear-all and file import shown. Column sorting is
            // off, so the displayed row order follows the data.
            _inputDataPresenter.IsEditable = true;
            _inputDataPresenter.IsClearAllVisible = true;
            _inputDataPresenter.IsImportFromFileVisible = true;
            _inputDataPresenter.CanUserSortColumns = false;
            _outputDataPresenter.IsEditable = false;
            _outputDataPresenter.IsToolbarVisible = false;
            _outputDataPresenter.CanUserSortColumns = true;
            // Each child presenter's own View object is handed to the host as content.
            InputDataContent = _inputDataPresenter.View;
            OutputDataContent = _outputDataPresenter.View;
        }

        #endregion

        #region IDisposable Implementation
        /// <summary>
        /// Disposes both child presenters. _view is not disposed here.
        /// </summary>
        public void Dispose()
        {
            _inputDataPresenter.Dispose();
            _outputDataPresenter.Dispose();
        }
        #endregion

        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            // Skips raising the event when nothing has subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
