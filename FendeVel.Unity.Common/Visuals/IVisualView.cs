namespace FendeVel.Unity.Common.Visuals
{
    /// <summary>
    /// The view of a visual (an editor or viewer the studio shows as a document).
    /// </summary>
    public interface IVisualView
    {
    }
}
