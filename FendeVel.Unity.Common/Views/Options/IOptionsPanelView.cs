namespace FendeVel.Unity.Common.Views.Options
{
    /// <summary>
    /// The view of a page of the options dialog; its model is the page's presenter or presentation model.
    /// </summary>
    public interface IOptionsPanelView
    {
        object Model { get; set; }
    }
}
