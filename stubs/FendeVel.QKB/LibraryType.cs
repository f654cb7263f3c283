// Stand-in for the QKB library session: LibraryType, the six kinds of library files.
namespace FendeVel.QKB
{
    public enum LibraryType
    {
        Chopper,
        Grammar,
        Phonetx,
        Regex,
        Scheme,
        Vocab
    }
}
