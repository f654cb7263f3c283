using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Views.AbstractDialog;
using Unity;

namespace FendeVel.Unity.Common.Views.OverwriteDialog
{
    /// <summary>
    /// Asks whether to overwrite, rename or skip an item that is already there, for this item or
    /// for all that follow; Cancel stops the whole transport.
    /// </summary>
    public class OverwriteDialogPresenter : AbstractDialogPresenter, IOverwriteDialogPresenter
    {
        private string _item;

        public OverwriteDialogPresenter(IUnityContainer container, IOverwriteDialogView view)
            : base(container)
        {
            view.Model = this;
            Content = view;
            // The width is fixed and the height follows the content.
            Width = 420;
            SizeToContent = System.Windows.SizeToContent.Height;
            // Overwrite is preselected, so it is the answer unless another choice is made.
            OverwriteAction = TransportOverwriteAction.Overwrite;
        }

        public string Item
        {
            get { return _item; }
            set { _item = value; FirePropertyChanged("Item"); }
        }

        public TransportOverwriteAction OverwriteAction { get; set; }

        public bool ApplyToAll { get; set; }

        /// <summary>
        /// These setters act only on true, so a choice turning false leaves the action to the one
        /// turned true.
        /// </summary>
        public bool IsOverwrite
        {
            get { return OverwriteAction == TransportOverwriteAction.Overwrite; }
            set { if (value) OverwriteAction = TransportOverwriteAction.Overwrite; }
        }

        public bool IsRename
        {
            get { return OverwriteAction == TransportOverwriteAction.Rename; }
            set { if (value) OverwriteAction = TransportOverwriteAction.Rename; }
        }

        public bool IsSkip
        {
            get { return OverwriteAction == TransportOverwriteAction.Skip; }
            set { if (value) OverwriteAction = TransportOverwriteAction.Skip; }
        }

        protected override void ExecuteCancel()
        {
            // Set before the base cancel runs, so a result read afterwards is Cancel and not the
            // last choice.
            OverwriteAction = TransportOverwriteAction.Cancel;
            base.ExecuteCancel();
        }
    }
}
