/*
 * Declares a disposable presenter that adds a write-only locale-editable flag to IViewPresenter.
 * It also declares a view that receives its model and a description text only through setters.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.QKBEntitySettingsView
{
    using System;
    using FendeVel.Unity.Common.View;
    using FendeVel.Unity.CustomizeEditors.Objects;

    #region IQKBEntitySettingsPresenter
    public interface IQKBEntitySettingsPresenter : IViewPresenter, IDisposable
    {
        bool IsLocaleEditable { set;}
     
    }
    #endregion IQKBEntitySettingsPresenter

    #region IQKBEntitySettingsView
    public interface IQKBEntitySettingsView
    {
       object Model { set; }
       string ViewDescription
       {
           set;
       }
    }
    #endregion IQKBEntitySettingsView
}
