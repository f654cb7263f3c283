using System;

namespace FendeVel.Unity.Repository
{
    /// <summary>A repository the studio has open.</summary>
    public interface IRepository
    {
        string Name { get; }

        string GetName();

        /// <summary>The engine's handle of the open repository.</summary>
        IntPtr GetRepositoryInstance();
    }
}
