/*
 * A token with read-only lower and upper bounds and a sensitivity. The bounds are set together
 * through Update, and changes are announced through property-change notification.
 */
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public interface ITokenMatchcodeItem: INotifyPropertyChanged
    {
        int Lower { get; }
        int Upper { get; }
        string Token { get; }
        uint Sensitivity { get; }

        void Update(int lower, int upper);
        void Refresh();
    }
}
