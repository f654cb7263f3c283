using System.Collections.Generic;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>Walks a tree of entities: children of an item, whether it has any, and its parent.</summary>
    public interface INavigationService<T>
    {
        IList<T> GetChildren(T parent);
        bool AllowsChildren(T item);
        T GetParent(T item);
    }
}
