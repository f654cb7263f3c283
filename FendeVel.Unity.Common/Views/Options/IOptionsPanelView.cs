namespace FendeVel.Unity.Common.Views.Options
{
    /// <summary>
    /// The view of a page of the options dialog.
    /// </summary>
    public interface IOptionsPanelView
    {
    }
}
