namespace FendeVel.Unity.CustomizeEditors.Views.SchemeOptionsView
{
    using FendeVel.Unity.CustomizeEditors.Objects;

    /// <summary>Shows the options of the scheme it is given; the view edits the scheme itself.</summary>
    public class SchemeOptionsPresenter : ISchemeOptionsPresenter
    {
        private readonly ISchemeOptionsView view;

        public SchemeOptionsPresenter(ISchemeOptionsView view)
        {
            this.view = view;
        }

        public object View
        {
            get { return view; }
        }

        public IScheme Scheme
        {
            set { view.Model = value; }
        }

        public void Dispose()
        {
            view.Model = null;
        }
    }
}
