using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.Common.Editor
{
    /// <summary>A visual that edits one entity.</summary>
    public interface IEditorPresenter : IVisualPresenter
    {
        IEntity Entity { get; }
    }
}
