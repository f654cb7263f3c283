/*
 * Treats two data types as equal when both Name and Locale match, and hashes the joined Name and
 * Locale text so that equal items share a hash code.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    public class DataTypeComparer : IEqualityComparer<IQKBDataType>
    { 
        public bool Equals(IQKBDataType first, IQKBDataType second)
        {
            bool equals = false;
            if (first == null && second == null)
            {
                equals = true;
            }
            else
            {
                equals = first.Name == second.Name && first.Locale == second.Locale;
            }

            return equals;
        }

        public int GetHashCode(IQKBDataType obj)
        {
            return (obj.Name + obj.Locale).GetHashCode();
        }
    }
}
