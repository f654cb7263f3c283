namespace FendeVel.Unity.CustomizeEditors.Views.ErrorLogView
{
    using FendeVel.Unity.Common.Objects;

    /// <summary>Presents the error log: its header, its view, and the item it logs for.</summary>
    public interface IErrorLogPresenter
    {
        IEntity ActiveItem { set; }

        object Header { get; }

        object View { get; }
    }
}
