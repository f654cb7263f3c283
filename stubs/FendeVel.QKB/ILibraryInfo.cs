// Stand-in for the QKB library session: ILibraryInfo, what a listing tells of one library file.
namespace FendeVel.QKB
{
    public interface ILibraryInfo
    {
        string Name { get; }
        string Description { get; }
        string Path { get; }
        string Owner { get; }
        string LocaleISO { get; }
    }
}
