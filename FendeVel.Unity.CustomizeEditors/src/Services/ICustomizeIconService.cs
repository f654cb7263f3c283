/*
 * Supplies WPF ImageSource icons, either for a scheme entry column or from a relative path.
 */
using System.Windows.Media;

namespace FendeVel.Unity.CustomizeEditors.Services
{
    public interface ICustomizeIconService
    {
        ImageSource GetSchemeEntryIcon(string EntryColumn);
        ImageSource GetIcon(string relativePath);
    }
}
