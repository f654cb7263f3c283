namespace FendeVel.Unity.Common.Views
{
    /// <summary>
    /// A tab of an entity's details: its header and view.
    /// </summary>
    public interface IEntityDetailsTabPresenter
    {
        object Header { get; }

        object View { get; }
    }
}
