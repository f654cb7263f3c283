/*
 * Places the basic settings view and the scheme options view inside its own view at construction.
 * Each item made active that is a scheme is passed on to the options presenter. Save asks that
 * scheme to save its settings and reports a failure to the user.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.SchemeSettingsView
{
    using FendeVel.Unity.Common.Objects;
    using FendeVel.Unity.Common.Services;
    using FendeVel.Unity.CustomizeEditors.Objects;
    using FendeVel.Unity.CustomizeEditors.Views.QKBEntitySettingsView;
    using FendeVel.Unity.CustomizeEditors.Views.SchemeOptionsView;

    /// <summary>
    /// The scheme's settings tab: hosts the basic settings and the scheme options, and saves the
    /// scheme's settings; a failure is shown and keeps the scheme unsaved.
    /// </summary>
    public class SchemeSettingsPresenter : ISchemeSettingsPresenter
    {
        private readonly ISchemeSettingsView view;
        private readonly IQKBEntitySettingsPresenter basicPresenter;
        private readonly ISchemeOptionsPresenter optionsPresenter;
        private readonly IMessageBoxService svcMessageBox;
        private IScheme scheme;

        public SchemeSettingsPresenter(ISchemeSettingsView view, IQKBEntitySettingsPresenter basicPresenter, ISchemeOptionsPresenter optionsPresenter, IMessageBoxService svcMessageBox)
        {
            this.view = view;
            this.basicPresenter = basicPresenter;
            this.optionsPresenter = optionsPresenter;
            this.svcMessageBox = svcMessageBox;
            // Both child views are placed at construction, before any item is active.
            view.BasicSettingsView = basicPresenter.View;
            view.SchemeOptionsView = optionsPresenter.View;
        }

        public object View
        {
            get { return view; }
        }

        public IEntity ActiveItem
        {
            set
            {
                // An item that isn't a scheme becomes null, and the options presenter gets that
                // null too.
                scheme = value as IScheme;
                optionsPresenter.Scheme = scheme;
            }
        }

        public bool Save()
        {
            // With no scheme there is nothing to save, which counts as success.
            if (scheme == null) return true;
            string errMsg;
            if (!scheme.SaveSettings(out errMsg))
            {
                // The scheme's error message is shown, and false tells the caller the settings
                // weren't saved.
                svcMessageBox.Show(errMsg);
                return false;
            }
            return true;
        }
    }
}
