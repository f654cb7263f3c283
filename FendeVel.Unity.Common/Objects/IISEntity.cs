/*
 * Adds to the base entity a server's address, domain, description, icon, versions, security text
 * and sign-in flags. RequiresUserNamePassword is nullable, so it can also stay unknown.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace FendeVel.Unity.Common.Objects
{
    public interface IISEntity : IDMSEntity
    {
        string Server { get; set; }
        int Port { get; set; }
        string Domain { get; set; }
        string Description { get; set; }
        bool RequiresGARRETRAToken { get; set; }
        bool IsDefault { get; set; }
        ImageSource Icon { get; set; }
        string Version { get; set; }
        string ProductVersion { get; set; }
        string Security { get; set; }
        bool ValidServer { get; set; }
        bool? RequiresUserNamePassword { get; set; }
    }
}
