/*
 * Pairs a disposable presenter, which is given an IScheme through a write-only property, with a
 * view that accepts only a model object. Neither contract offers a way to read these values back.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.SchemeOptionsView
{
    using System;
    using FendeVel.Unity.Common;
    using FendeVel.Unity.Common.View;
    using FendeVel.Unity.Common.Visuals;
    using FendeVel.Unity.CustomizeEditors.Objects;

    #region ISchemeOptionsPresenter
    public interface ISchemeOptionsPresenter : IViewPresenter, IDisposable
    {
        IScheme Scheme { set;}
    }
    #endregion ISchemeOptionsPresenter

    #region ISchemeOptionsView
    public interface ISchemeOptionsView
    {
        object Model { set;}
    }
    #endregion ISchemeOptionsView
}
