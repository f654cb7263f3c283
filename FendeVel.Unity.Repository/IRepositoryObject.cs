using System;

namespace FendeVel.Unity.Repository
{
    /// <summary>An object stored in a repository, opened for reading where its file is.</summary>
    public interface IRepositoryObject : IDisposable
    {
        /// <summary>The object's name.</summary>
        string GetName();

        /// <summary>The object's path in its repository, its file name last.</summary>
        string GetPath();

        /// <summary>Where the object's file (or a folder's directory) is on disk.</summary>
        string GetFilesystemPath();
    }
}
