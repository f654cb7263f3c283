/*
 * A named variable with a run-time value, flags for undefined, deletable and encrypted values, and
 * change notification.
 */
using System.ComponentModel;

namespace FendeVel.Unity.Common.Objects
{
    public interface IDmsVariableNameValuePair : INotifyPropertyChanged
    {
        string Name { get; set; }
        bool IsRunTimeValueUndefined { get; set; }
        object RunValue { get; set; }
        bool IsDeletable { get; }
        bool HasRunTimeValue { get; }
        bool IsEncrypted { get; set; }
    }
}
