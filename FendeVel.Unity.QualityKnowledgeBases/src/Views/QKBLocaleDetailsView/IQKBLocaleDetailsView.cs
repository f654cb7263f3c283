/*
 * Declares a details presenter bound to one locale, and its view, which takes a model, adds tabs
 * by header and content, and reports visibility with a change event.
 */
using System;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBLocaleDetailsView {
    public interface IQKBLocaleDetailsPresenter : IDetailsViewPresenter, IViewPresenter {
        IQKBLocale Locale { get; }
    }

    public interface IQKBLocaleDetailsView {
        object Model { set; }
        void AddTab(string header, object view);
        bool IsVisible { get; }
        event EventHandler IsVisibleChanged;
    }
}
