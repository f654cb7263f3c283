/*
 * Couples a security account with the list of command permissions it holds.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.Common.Objects
{
    public interface IDMSSecurityAccount
    {
        IDMSSecurityAccountDescriptor AccountDescriptor { get; set; }
        IList<IDMSCmdPermissionElement> Permissions { get; set; }
    }
}
