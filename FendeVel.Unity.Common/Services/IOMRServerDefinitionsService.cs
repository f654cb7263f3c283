using System.Collections.Generic;

using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Services
{
    public interface IOMRServerDefinitionsService
    {
        /// <summary>The definitions of one kind of server; null when the store can't be read.</summary>
        List<IOMRServerDefinition> GetDefinitions(OMRServerDefinitionType type);
    }
}
