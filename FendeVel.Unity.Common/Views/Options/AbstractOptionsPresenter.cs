namespace FendeVel.Unity.Common.Views.Options
{
    /// <summary>
    /// Base of the options pages: the page's name and view, and its Save.
    /// </summary>
    public abstract class AbstractOptionsPresenter : IOptionsPanelPresenter
    {
        public string Name { get; protected set; }

        public object View { get; protected set; }

        public abstract void Save();
    }
}
