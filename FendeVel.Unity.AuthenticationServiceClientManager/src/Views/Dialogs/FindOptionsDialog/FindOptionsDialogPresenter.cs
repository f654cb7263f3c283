/*
 * Edits find settings in a dialog without touching the find service until the user confirms.
 * Assigning FindService copies the service's style, case and trim options into the presenter's own
 * properties. The view binds to those properties, which raise change notifications only on real
 * changes. ExecuteOK then writes the three values back, so FindService must be set before the
 * dialog is confirmed.
 */
using System.Windows;
using FendeVel.Framework.Views;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.AuthenticationServiceClientManager.Services;
using FendeVel.Unity.AuthenticationServiceClientManager.Properties;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.FindOptionsDialog
{
    public class FindOptionsDialogPresenter : AbstractDialogPresenter,
        IFindOptionsDialogPresenter
    {
        #region Property Constants

        /// <summary>
        /// These names are passed to FirePropertyChanged and must match the property names the view
        /// binds to.
        /// </summary>
        public const string IsCaseSensitivePropertyName = "IsCaseSensitive";
        public const string IsTrimmedPropertyName = "IsTrimmed";
        public const string FindStylePropertyName = "FindStyle";

        #endregion

        #region Instance Variables

        private IFindOptionsView _view;

        private IFindService _find;
        private FindStyles _findStyle;
        private bool _isCaseSensitive;
        private bool _isTrimmed;

        #endregion

        #region Constructors

        public FindOptionsDialogPresenter(
            IFindOptionsView view,
            IUnityContainer container)
            :
                base(container)
        {
            _view = view;
            _view.Model = this;

            this.Title = Resources.FindOptionsDialogPresenterTitle;
            this.Content = view;

            // The dialog offers no help, so the help button is collapsed.
            this.Help.Visibility = System.Windows.Visibility.Collapsed;
        }

        #endregion

        #region Interface Implementations

        #region IFindOptionsDialogPresenter Members

        public IFindService FindService
        {
            get { return _find; }
            set
            {
                // The value is stored before it is read, so assigning null leaves _find null and
                // throws on the next line.
                _find = value;
                // Assigning through the properties rather than the fields raises change
                // notifications, so an already-bound view shows the service's current settings.
                this.FindStyle = _find.FindStyle;
                this.IsCaseSensitive = _find.IsCaseSensitive;
                this.IsTrimmed = _find.IsTrimmed;
            }
        }

        public FindStyles FindStyle
        {
            get { return _findStyle; }
            set
            {
                // Equal values return early, so no notification is raised for no-op assignments.
                // IsCaseSensitive and IsTrimmed follow the same pattern.
                if (_findStyle == value)
                {
                    return;
                }

                _findStyle = value;
                this.FirePropertyChanged(FindStylePropertyName);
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
                this.FirePropertyChanged(IsCaseSensitivePropertyName);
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
                this.FirePropertyChanged(IsTrimmedPropertyName);
            }
        }

        #endregion

        #endregion

        #region Overridden Methods

        /// <summary>
        /// The base OK handling runs first, and then the edited values are copied onto the service.
        /// Only this path writes them back, so closing any other way leaves the service's settings
        /// unchanged.
        /// </summary>
        protected override void ExecuteOK()
        {
            base.ExecuteOK();

            // NOTE: We only really need to do this when DisplayType
            // is Containerized. Otherwise, we can attempt to
            // set NotifyOfPropertyChange on the property's setter.
            _find.FindStyle = this.FindStyle;
            _find.IsCaseSensitive = this.IsCaseSensitive;
            _find.IsTrimmed = this.IsTrimmed;
        }

        #endregion
    }
}
