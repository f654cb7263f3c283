using System.Windows.Media;

namespace FendeVel.Unity.Common.Miscellaneous
{
    /// <summary>
    /// What the header of a shown view displays: short and long name, small and large icon.
    /// </summary>
    public interface IHeader
    {
        string ShortName { get; }

        string LongName { get; }

        ImageSource SmallIcon { get; }

        ImageSource LargeIcon { get; }
    }
}
