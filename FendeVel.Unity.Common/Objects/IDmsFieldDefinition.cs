/*
 * Describes one column of a result table: name, field type and length.
 */
namespace FendeVel.Unity.Common.Objects
{
    public interface IDmsFieldDefinition
    {
        string Name { get; }
        DmsFieldDefType FieldType { get; }
        int Length { get; }
    }
}
