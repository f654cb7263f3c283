/*
 * Keeps the pages in a list with a current index and drives them through Back, Next, Finish,
 * Cancel and Help, shown by a WizardView inside a plain modal window. Each move asks the page
 * being left, changes the index, and refreshes the view's title, description, content and step
 * label. It then notifies the page arrived at and resets the buttons. Closing the window and
 * CloseWindow both lead to Dispose, which unsubscribes from CommandManager and disposes the pages
 * once.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using FendeVel.Framework.Commands;
using Unity;

namespace FendeVel.Framework.Views.AbstractWizard
{
    /// <summary>
    /// Base of the wizards: shows <see cref="Pages"/> one at a time in a window. Next and Back ask the page being
    /// left (OnNextFrom/OnBackFrom) and tell the page arrived at (OnNextTo/OnBackTo); Finish asks the current
    /// page (OnFinish) and closes the wizard; Cancel closes it. The buttons follow the current page's
    /// CanBack/CanNext/CanFinish whenever <see cref="updateWizard"/> runs, which happens on every move and
    /// whenever WPF requeries its commands.
    /// </summary>
    public abstract class AbstractWizardPresenter : IAbstractWizardPresenter
    {
        protected Window _window;
        protected WizardView _view;
        protected readonly IUnityContainer container;
        private IList<IWizardPagePresenter> pages = new List<IWizardPagePresenter>();
        /// <summary>
        /// -1 means there is no page; CurrentPage returns null for any index outside the list.
        /// </summary>
        private int currentIndex = -1;
        /// <summary>
        /// Set only by a Finish the page accepts, and returned by Show; Cancel or closing the
        /// window leaves it false.
        /// </summary>
        private bool finished;
        /// <summary>
        /// Makes Dispose run once, although both the Closed handler and CloseWindow call it.
        /// </summary>
        private bool disposed;

        protected AbstractWizardPresenter(IUnityContainer container)
        {
            this.container = container;
            Back = new ButtonCommand(OnBack, "< Back");
            Next = new ButtonCommand(OnNext, "Next >") { IsDefault = true };
            Finish = new ButtonCommand(OnFinish, "Finish");
            Cancel = new ButtonCommand(OnCancel, "Cancel") { IsCancel = true };
            Help = new ButtonCommand(OnHelp, "Help");
            _view = new WizardView();
            _view.SetButtons(Back, Next, Finish, Cancel, Help);
            _window = new Window
            {
                Content = _view,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false,
                ResizeMode = ResizeMode.NoResize
            };
            // Any way of closing, the title-bar close box included, disposes the pages.
            _window.Closed += (s, e) => Dispose();
            // RequerySuggested is a static event; Dispose removes this handler.
            CommandManager.RequerySuggested += OnRequerySuggested;
        }

        public ButtonCommand Back { get; private set; }

        public ButtonCommand Next { get; private set; }

        public ButtonCommand Finish { get; private set; }

        public ButtonCommand Cancel { get; private set; }

        public ButtonCommand Help { get; private set; }

        public string Title
        {
            get { return _window.Title; }
            set { _window.Title = value ?? string.Empty; }
        }

        public Window Owner
        {
            get { return _window.Owner; }
            set { _window.Owner = value; }
        }

        public double Width
        {
            get { return _window.Width; }
            set { _window.Width = value; }
        }

        public double Height
        {
            get { return _window.Height; }
            set { _window.Height = value; }
        }

        /// <summary>The pages in their order; setting them initialises each and shows the first.</summary>
        public IList<IWizardPagePresenter> Pages
        {
            get { return pages; }
            set
            {
                // A null list becomes an empty one, which leaves no current page and Back, Next
                // and Finish all disabled.
                pages = value ?? new List<IWizardPagePresenter>();
                // Every page is initialised before the first one is shown.
                foreach (IWizardPagePresenter page in pages) page.Initialize();
                currentIndex = pages.Count > 0 ? 0 : -1;
                ShowCurrentPage();
                updateWizard();
            }
        }

        public IWizardPagePresenter CurrentPage
        {
            get { return currentIndex >= 0 && currentIndex < pages.Count ? pages[currentIndex] : null; }
        }

        public virtual bool Show()
        {
            // Reset so that each Show reports only its own outcome.
            finished = false;
            updateWizard();
            // Blocks until the window closes; the window's own result is ignored in favour of
            // finished.
            _window.ShowDialog();
            return finished;
        }

        public virtual void OnNext()
        {
            IWizardPagePresenter page = CurrentPage;
            // The page being left can veto the move. OnNextFrom runs even on the last page, where
            // the index check below then stops the move.
            if (page != null && !page.OnNextFrom()) return;
            // Example: with 3 pages and currentIndex 2, 2 + 1 >= 3, so nothing moves.
            if (currentIndex + 1 >= pages.Count) return;
            currentIndex++;
            ShowCurrentPage();
            // Called after ShowCurrentPage, so the new page's view is already showing.
            CurrentPage.OnNextTo();
            updateWizard();
        }

        public virtual void OnBack()
        {
            IWizardPagePresenter page = CurrentPage;
            if (page != null && !page.OnBackFrom()) return;
            // On the first page the move stops here, after OnBackFrom has already run.
            if (currentIndex <= 0) return;
            currentIndex--;
            ShowCurrentPage();
            CurrentPage.OnBackTo();
            updateWizard();
        }

        public virtual void OnFinish()
        {
            IWizardPagePresenter page = CurrentPage;
            // The page's OnFinish can veto closing; with no page at all, Finish goes straight to
            // closing.
            if (page != null && !page.OnFinish()) return;
            finished = true;
            CloseWindow(true);
        }

        public virtual void OnCancel()
        {
            CloseWindow(false);
        }

        public virtual void OnHelp()
        {
            IWizardPagePresenter page = CurrentPage;
            if (page != null) page.OnHelp();
        }

        public virtual void Dispose()
        {
            if (disposed) return;
            disposed = true;
            CommandManager.RequerySuggested -= OnRequerySuggested;
            // Each page in the current list is disposed.
            foreach (IWizardPagePresenter page in pages) page.Dispose();
        }

        /// <summary>Sets the buttons from the current page: Back, Next and Finish as it allows.</summary>
        protected void updateWizard()
        {
            IWizardPagePresenter page = CurrentPage;
            // Example: on page 2 of 3 (index 1), Back needs CanBack, and Next needs CanNext
            // because 2 < 3. Finish depends only on CanFinish, so it can be on before the last
            // page.
            Back.IsEnabled = page != null && currentIndex > 0 && page.CanBack;
            Next.IsEnabled = page != null && currentIndex + 1 < pages.Count && page.CanNext;
            Finish.IsEnabled = page != null && page.CanFinish;
        }

        private void ShowCurrentPage()
        {
            IWizardPagePresenter page = CurrentPage;
            // With no page, the view shows empty text and no content.
            _view.PageTitle = page == null ? string.Empty : page.Title;
            _view.PageDescription = page == null ? string.Empty : page.Description;
            _view.PageContent = page == null ? null : page.View;
            // The index is zero-based, so index 1 of 3 pages shows "Step 2 of 3".
            _view.StepLabelText = page == null ? string.Empty : string.Format("Step {0} of {1}", currentIndex + 1, pages.Count);
        }

        private void CloseWindow(bool result)
        {
            // A window that is not visible is not closed here; the wizard is disposed directly.
            if (!_window.IsVisible)
            {
                Dispose();
                return;
            }
            try
            {
                // Setting DialogResult closes a window shown with ShowDialog, and the Closed
                // handler then disposes. Otherwise it throws InvalidOperationException, and the
                // window is closed directly.
                _window.DialogResult = result;
            }
            catch (InvalidOperationException)
            {
                _window.Close();
            }
        }

        private void OnRequerySuggested(object sender, EventArgs e)
        {
            // Skipped once disposed, so pages are not asked about their buttons after being
            // disposed.
            if (!disposed) updateWizard();
        }
    }
}
