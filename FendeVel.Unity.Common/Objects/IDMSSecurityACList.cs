/*
 * An object's access control list: the object, its owner, and per-account permission elements.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.Common.Objects
{
    public interface IDMSSecurityACList
    {
        IDMSObjectDefinition ObjectDefinition { get; set; }
        IDMSSecurityAccountDescriptor Owner { get; set; }
        IList<IDMSSecurityACElement> ACElements { get; set; }
    }
}
