using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    /// <summary>
    /// Definition of an object on a DMS Server
    /// </summary>
    public class DMSObjectDefinition : IDMSObjectDefinition
    {
        /// <summary>
        /// Name of object, i.e. name of class or name of instance
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Class (type) of instance or object
        /// </summary>
        public DMSServerObjectType Type { get; set; }

        /// <summary>
        /// Gets string version of instance
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Type is formatted as its enum name.
            return string.Format("Name={0}|Type={1}", Name, Type);
        }
    }
}
