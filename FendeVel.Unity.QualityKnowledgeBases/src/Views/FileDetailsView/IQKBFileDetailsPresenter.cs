using System;
using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView
{
    /// <summary>
    /// One tab of a locale's details: its title and view, shown while the locale is open and disposed with it.
    /// </summary>
    public interface IQKBFileDetailsPresenter : IDetailsViewPresenter, IDisposable
    {
        string Title { get; }

        object View { get; }
    }
}
