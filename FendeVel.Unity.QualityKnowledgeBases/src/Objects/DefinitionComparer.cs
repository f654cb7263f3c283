/*
 * Treats two definitions as equal when name, definition type and locale match, ignoring data type,
 * and hashes the joined name, type and locale text so that equal items share a hash code.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    public class DefinitionComparer : IEqualityComparer<IQKBDefinition>
    {
        public bool Equals(IQKBDefinition first, IQKBDefinition second)
        {
            bool equals = false;
            if (first == null && second == null)
            {
                equals = true;
            }
            else
            {
                equals = first.Name == second.Name && first.DefType == second.DefType && first.Locale == second.Locale;
            }

            return equals;
        }

        public int GetHashCode(IQKBDefinition obj)
        {
            return (obj.Name + obj.DefType.ToString() + obj.Locale).GetHashCode();
        }
    }
}
