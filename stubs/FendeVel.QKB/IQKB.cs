// Stand-in for the QKB library session: IQKB, the library files of the QKB a session is open on.
using System.Collections.Generic;

namespace FendeVel.QKB
{
    public interface IQKB
    {
        ILocale GetLocale(string isoName, bool forWrite);

        IList<ILibraryInfo> GetAvailableLibraryInfo(LibraryType type);

        IList<ILibraryInfo> GetAvailableLibraryInfo(string isoName, LibraryType type, bool includeParents);

        ILibraryInfo GetAvailableLibraryInfoFor(string fileName, LibraryType type);

        CheckNameResult CheckLibraryName(string name, LibraryType type);

        public enum CheckNameResult
        {
            Valid,
            Duplicate,
            EndsWithPeriod,
            TooLong,
            WarningReserved,
            Error
        }
    }
}
