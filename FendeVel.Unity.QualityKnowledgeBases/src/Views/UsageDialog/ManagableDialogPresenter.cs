/*
 * Dialog presenter that the dialog manager can look up and bring forward. It re-raises its
 * window's Closed event as its own Closed event with itself as sender, closes through base
 * Close(true), and activates its window on request.
 */
using Microsoft.Practices.Unity;
using System;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog
{
    /// <summary>Managable dialog.</summary>
    public class ManagableDialogPresenter : Common.Views.AbstractDialog.AbstractDialogPresenter, IManagableDialogPresenter
    {
        #region Fields

        /// <summary>Unity container.</summary>
        private IUnityContainer container;
        #endregion

        #region Constructor & Destructor

        public ManagableDialogPresenter(IUnityContainer container) : base(container)
        {
            // Subscribing in the constructor means Closed is raised however the window gets
            // closed.
            AsWindow().Closed += OnDialogClosed;
        }
        #endregion

        #region Public Methods
        public event EventHandler Closed;

        private void OnDialogClosed(object sender, EventArgs e)
        {
            if (Closed != null)
            {
                Closed(this, e);
            }
        }

        public void Close()
        {
            base.Close(true);
        }

        public virtual bool Activate()
        {
            return AsWindow().Activate();
        }
        #endregion
    }
}
