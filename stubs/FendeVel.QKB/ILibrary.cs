// Stand-in for the QKB library session: ILibrary, one library file opened for reading or editing.
using System;

namespace FendeVel.QKB
{
    public interface ILibrary : IDisposable
    {
        ILocale Locale { get; }
        string Path { get; }
        string FriendlyName { get; set; }
        string Description { get; set; }
        string Owner { get; set; }
        void Lock();
        void Unlock();
        void Save();
        void Reload();
    }
}
