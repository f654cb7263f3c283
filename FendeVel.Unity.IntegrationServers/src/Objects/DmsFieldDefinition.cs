using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    /// <summary>
    /// Default implementation of a field definition
    /// </summary>
    public class DmsFieldDefinition : IDmsFieldDefinition
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name of the variable</param>
        /// <param name="fieldType">Described field type</param>
        /// <param name="length">Max length of the variable</param>
        public DmsFieldDefinition(string name, DmsFieldDefType fieldType, int length)
        {
            Name = name;
            FieldType = fieldType;
            Length = length;
        }

        /// <summary>
        /// Readonly accessor to field name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Readonly accessor to field type
        /// </summary>
        public DmsFieldDefType FieldType { get; private set; }

        /// <summary>
        /// Readonly accessor to max field length
        /// </summary>
        public int Length { get; private set; }
    }
}
