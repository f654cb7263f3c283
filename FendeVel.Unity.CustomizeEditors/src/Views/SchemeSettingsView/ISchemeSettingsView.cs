/*
 * Declares a presenter that extends IQKBEntityPresenter with a bool-returning Save, and a view
 * made of two child views assigned as untyped objects.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.SchemeSettingsView
{

    #region ISchemeSettingsPresenter
    public interface ISchemeSettingsPresenter : IQKBEntityPresenter
    {
        bool Save();
    }
    #endregion ISchemeSettingsPresenter

    #region ISchemeSettingsView
    public interface ISchemeSettingsView
    {
        object BasicSettingsView { set;}
        object SchemeOptionsView { set; }
    }
    #endregion ISchemeSettingsView
}
