/*
 * Declares the scheme presenter and view contracts, plus a delegate that hands over a list of
 * report items. The presenter extends IQKBEntityPresenter and IDisposable with save, refresh and
 * close checks. It exposes a read-only dirty flag with a DirtyChanged event, so observers can
 * react when the flag changes instead of polling it. The view receives its model and each child
 * view as an untyped object.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.SchemeView
{
    using System;
    using FendeVel.Unity.Common;
    using FendeVel.Unity.Common.View;
    using FendeVel.Unity.Common.Visuals;
    using FendeVel.Unity.CustomizeEditors.Objects;
    using FendeVel.Unity.CustomizeEditors.PresentationModels;
    using System.Collections.Generic;
    using FendeVel.Unity.CustomizeEditors.Resources;
    using FendeVel.Unity.CustomizeEditors.Parameters;
    using FendeVel.Unity.CustomizeEditors.Logger;

    #region ISchemePresenter
    public delegate void DropReportItemsHandler(IList<ReportItem> items);
    public interface ISchemePresenter : IQKBEntityPresenter, System.IDisposable
    {
       bool Save();
       void Refresh();
       
       bool IsDirty { get;  }
       bool CanClose();
       event EventHandler DirtyChanged;
       
    }
    #endregion ISchemePresenter

    #region ISchemeView
    public interface ISchemeView
    {
        object Model { set;}
        object StandardView { set;}
        object NotesViewPresenter { set; }
        object UsageView { set;}
        object SettingsView { set;}
    }
    #endregion ISchemeView
}
