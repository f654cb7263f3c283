/*
 * Connects the settings view to its model once, in the constructor, and forwards the
 * locale-editing switch to that model.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.QKBEntitySettingsView
{
    using FendeVel.Unity.CustomizeEditors.PresentationModels;

    /// <summary>Shows a library file's basic settings (name, description, locale) through its settings model.</summary>
    public class QKBEntitySettingsPresenter : IQKBEntitySettingsPresenter
    {
        private readonly IQKBEntitySettingsView view;
        private readonly QKBEntitySettingsPM pm;

        public QKBEntitySettingsPresenter(IQKBEntitySettingsView view, QKBEntitySettingsPM pm)
        {
            this.view = view;
            this.pm = pm;
            // From here the view's bindings read and write pm directly.
            view.Model = pm;
        }

        public object View
        {
            get { return view; }
        }

        public bool IsLocaleEditable
        {
            set { pm.IsLocaleEditable = value; }
        }

        public void Dispose()
        {
            // Only the model is disposed here; the view is left to its owner.
            pm.Dispose();
        }
    }
}
