namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>The dialog of a file or dataset library DSN.</summary>
    public interface IGarretraDsnPresenter : ICustomDsnPresenter
    {
    }
}
