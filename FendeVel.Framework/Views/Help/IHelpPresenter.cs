namespace FendeVel.Framework.Views.Help
{
    /// <summary>
    /// Opens a page (File) of a help book.
    /// </summary>
    public interface IHelpPresenter
    {
        HelpBooks Book { get; set; }

        string File { get; set; }

        void Show();
    }
}
