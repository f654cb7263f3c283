using System.Collections.Generic;

namespace FendeVel.Unity.Common.Utils
{
    /// <summary>
    /// Small null, list and conversion checks shared by the studio's modules.
    /// </summary>
    public static class ObjectUtil
    {
        public static bool IsNotNull<T>(this T obj) where T : class
        {
            return obj != null;
        }

        /// <summary>True when the list is not null and holds at least one item.</summary>
        public static bool IsNotEmptyList<T>(IList<T> list)
        {
            return list != null && list.Count > 0;
        }

        /// <summary>A new list of the same items, typed as their base type; a null list gives an empty one.</summary>
        public static IList<TBase> ConvertToBaseList<TBase, T>(IList<T> list) where T : TBase
        {
            var result = new List<TBase>();
            if (list != null)
            {
                foreach (T item in list)
                {
                    result.Add(item);
                }
            }
            return result;
        }
    }
}
