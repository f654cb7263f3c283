namespace FendeVel.Unity.Common.Views.Options
{
    /// <summary>
    /// A page of the studio's options dialog: its name, its view, and saving its settings when the dialog is
    /// confirmed. Modules register theirs under a name.
    /// </summary>
    public interface IOptionsPanelPresenter
    {
        string Name { get; }

        object View { get; }

        void Save();
    }
}
