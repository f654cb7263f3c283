/*
 * Declares a list of server entities that is loaded as a whole, with a check for a name and a
 * lookup by it.
 */
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Services
{
    public interface IManagementServerDefinitionsService
    {
        List<IISEntity> Servers { get; }
        bool Contains(string name);
        bool LoadServers();
        IISEntity Find(string name);
    }
}
