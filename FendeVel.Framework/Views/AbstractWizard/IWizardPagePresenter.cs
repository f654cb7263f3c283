using System;

namespace FendeVel.Framework.Views.AbstractWizard
{
    /// <summary>
    /// One page of a wizard: its view, title and description, which buttons it allows, and what it does when the
    /// wizard leaves it or comes to it.
    /// </summary>
    public interface IWizardPagePresenter : IDisposable
    {
        string Title { get; set; }

        string Description { get; set; }

        object View { get; set; }

        /// <summary>False keeps the Back button off on this page.</summary>
        bool BackAvailable { get; set; }

        bool CanBack { get; }

        bool CanNext { get; }

        bool CanFinish { get; }

        /// <summary>Called once, when the wizard receives its pages.</summary>
        void Initialize();

        /// <summary>Leaving the page with Next; false keeps the wizard on it.</summary>
        bool OnNextFrom();

        /// <summary>Arriving at the page with Next.</summary>
        void OnNextTo();

        /// <summary>Leaving the page with Back; false keeps the wizard on it.</summary>
        bool OnBackFrom();

        /// <summary>Arriving at the page with Back.</summary>
        void OnBackTo();

        /// <summary>Finish pressed on this page; false keeps the wizard open.</summary>
        bool OnFinish();

        void OnHelp();
    }
}
