// Stand-in for the QKB library session: ILocale, the library files of one locale.
namespace FendeVel.QKB
{
    public interface ILocale
    {
        string ISOName { get; }

        ILibrary CreateLibrary(string shortName, string friendlyName, string description, LibraryType type);

        ILibrary DuplicateLibrary(string shortName, string newShortName, string friendlyName, LibraryType type, bool overwrite);

        void DeleteLibrary(string shortName, LibraryType type);

        ILibrary GetLibrary(string shortName, LibraryType type, bool forWrite);
    }
}
