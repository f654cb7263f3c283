/*
 * Gives wizard pages the defaults that AbstractWizardPresenter calls into. The "From" hooks and
 * OnFinish allow the move, and OnNextTo, OnBackTo, OnHelp and Dispose do nothing, so a page
 * overrides only what it needs.
 */
namespace FendeVel.Framework.Views.AbstractWizard
{
    /// <summary>
    /// Base of the wizard pages: Back while BackAvailable, Next always, Finish never, and every move allowed,
    /// until a page says otherwise.
    /// </summary>
    public abstract class AbstractWizardPagePresenter : IWizardPagePresenter
    {
        protected AbstractWizardPagePresenter()
        {
            // Back starts out allowed; a page sets this to false to turn off Back through CanBack.
            BackAvailable = true;
        }

        public string Title { get; set; }

        public string Description { get; set; }

        public object View { get; set; }

        public bool BackAvailable { get; set; }

        public virtual bool CanBack
        {
            get { return BackAvailable; }
        }

        public virtual bool CanNext
        {
            get { return true; }
        }

        /// <summary>
        /// The wizard's Finish button follows this value, so it stays off on a page unless the page
        /// overrides this.
        /// </summary>
        public virtual bool CanFinish
        {
            get { return false; }
        }

        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Returning false keeps the wizard on this page; OnBackFrom and OnFinish veto their moves
        /// in the same way.
        /// </summary>
        public virtual bool OnNextFrom()
        {
            return true;
        }

        public virtual void OnNextTo()
        {
        }

        public virtual bool OnBackFrom()
        {
            return true;
        }

        public virtual void OnBackTo()
        {
        }

        public virtual bool OnFinish()
        {
            return true;
        }

        public virtual void OnHelp()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
