/*
 * Orders and coerces loosely typed values. ReferenceCompare settles every comparison that needs no
 * look at the contents: nulls, the same instance, and objects of different runtime types, which
 * are ordered by full type name. Compare calls it first. Only when it returns false does Compare
 * use reflection to find a CompareTo method, and it falls back to comparing ToString text.
 * ImplementsInterface finds an interface by a prefix of its full name. VerifyValue turns an
 * arbitrary object into a value of a requested type, falling back to that type's default.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace FendeVel.Platform.General
{
    /// <summary>This helper object provides interfaces and type utilities</summary>
    public static class DataHelper
    {
        /// <summary>Interface name for compare</summary>
        private const String IComparableName = "System.IComparable";
        /// <summary>Default comparison function</summary>
        private const String CompareTo = "CompareTo";
        /// <summary>Compare references (may define type as well)</summary>
        public static bool ReferenceCompare(Object obj1, Object obj2, out int compare)
        {
            // A true return means compare already holds the final answer. A false return means
            // both arguments are non-null, distinct instances of one runtime type, and the caller
            // must compare their contents.
            compare = 0;
            if (obj1 != null && obj2 != null)
            {
                // The types must match exartly
                if (obj1 == obj2)// null is different in reference compare
                {
                    // The same instance counts as equal, so compare stays 0.
                    return true;
                }
                if (obj1.GetType() != obj2.GetType())
                {
                    // Different runtime types are ordered by full type name whatever their values.
                    // For example, any System.Int32 sorts before any System.String.
                    compare = String.Compare(obj1.GetType().FullName, obj2.GetType().FullName);
                    return true;
                }
                return false;
            }
            // Reached when at least one side is null, and null sorts first: (null, x) gives -1,
            // (x, null) gives 1, (null, null) gives 0.
            compare = (obj1 == null) ? ((obj2 == null) ? 0 : -1) : 1;
            return true;
        }

        /// <summary>Compare generic</summary>
        public static bool ReferenceCompare<T>(T t1, T t2, out int compare)
        {
            // Gives the same outcomes as the object overload. Value-type arguments are boxed
            // separately for the identity test, so they never match as one instance and go on to
            // the type check.
            compare = 0;
            if (t1 != null && t2 != null)
            {
                // The types must match exartly
                if ((object)t1 != (object)t2)// null is different in reference compare
                {
                    if (t1.GetType() != t2.GetType())
                    {
                        compare = String.Compare(t1.GetType().FullName, t2.GetType().FullName);
                        return true;
                    }
                    return false;
                }
                return true;
            }
            compare = (t1 == null) ? ((t2 == null) ? 0 : -1) : 1;
            return true;
        }
        /// <summary>Return a generic compare, follows IComparable format</summary>
        public static int Compare(object obj1, object obj2)
        {
            int result;
            // Nulls, identical references and mismatched types are decided here, before any
            // reflection.
            if (ReferenceCompare(obj1, obj2, out result))
            {
                return result;
            }

            // Otherwise try to compare string to string or use reflection for CompareTo
            Type dataType = obj1.GetType();
            bool isCompared = false;
            try
            {
                // Invoke CompareTo
                MethodInfo method = null;
                // Walks from the runtime type up its base chain, asking dataType for a public
                // CompareTo whose one parameter is the current type. For a string the first step
                // finds CompareTo(String). Types that only have CompareTo(Object) are found once
                // the walk reaches Object.
                for (Type argtype = dataType; isCompared == false && argtype != null; argtype = argtype.BaseType)
                {
                    // Ignore multiple generic interfaces for now
                    method = dataType.GetMethod(CompareTo, new Type[] { argtype });
                    if (null != method)
                    {
                        // The result is unboxed as int. An exception from the lookup, the
                        // invocation or the cast is traced and leaves isCompared false.
                        result = (int)method.Invoke(obj1, new Object[] { obj2 });
                        isCompared = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            if (!isCompared)
            {
                // Fallback for types without a usable CompareTo: the two ToString texts are
                // compared with String.Compare.
                result = String.Compare(obj1.ToString(), obj2.ToString());
            }
            return result;
        }

        /// <summary>Generic interface test</summary>
        public static Type ImplementsInterface(object obj, String interfaceName)
        {
            return ImplementsInterface(obj, interfaceName, null);
        }

        /// <summary>Generic interface test with generic parameter</summary>
        public static Type ImplementsInterface(object obj, String interfaceName, String genericParam)
        {
            // Matches interfaces by a prefix of their full name, so "System.IComparable" matches
            // both IComparable and a closed IComparable`1[[...]]. If given, genericParam must then
            // occur anywhere in that full name. The first match found is returned, and null is
            // returned when there is none.
            Type[] types = obj.GetType().GetInterfaces();
            int checkLength = interfaceName.Length;
            foreach (Type interfacetype in types)
            {
                if (interfacetype.FullName.Length >= checkLength && String.Compare(interfacetype.FullName.Substring(0, checkLength), interfaceName) == 0)
                {
                    if (String.IsNullOrEmpty(genericParam) || interfacetype.FullName.Contains(genericParam))
                    {
                        return interfacetype;
                    }
                }
            }
            return null;
        }

        /// <summary>Verify a value and return default if not valid</summary>
        public static Object VerifyValue(Type dataType, Object obj)
        {
            // The fallback starts as an empty string. It is replaced by a default instance when
            // the type has a parameterless constructor (for example 0 for int or false for bool),
            // and stays empty when construction throws, as it does for String.
            Object value = String.Empty;

            // Default to type
            try
            {
                value = Activator.CreateInstance(dataType);
            }
            catch (Exception)
            {
            }

            // Allow string value
            if (obj == null)
            {
                // A null input takes that default, so the ToString below always has an object.
                obj = value;
            }
            String svalue = obj.ToString();

            // Check primitives first
            if (dataType == typeof(bool))
            {
                bool bvalue = false;
                // On a failed parse the default is kept, so "yes" for bool yields false.
                if (Boolean.TryParse(svalue, out bvalue))
                {
                    value = bvalue;
                }
            }
            else if (dataType == typeof(String))
            {
                value = svalue;
            }
            else if (dataType == typeof(Double))
            {
                double fvalue = 0.0;
                if (Double.TryParse(svalue, out fvalue))
                {
                    value = fvalue;
                }
            }
            else if (dataType == typeof(int))
            {
                int ivalue = 0;
                if (Int32.TryParse(svalue, out ivalue))
                {
                    value = ivalue;
                }
            }
            else if (dataType == typeof(DateTime))
            {
                // DateTime results are clamped. Any value outside minvalue..maxvalue, including
                // the DateTime.MinValue default left by a failed parse, becomes minvalue.
                DateTime minvalue = new DateTime(1900, 1, 1);
                DateTime maxvalue = new DateTime(3001, 1, 1);
                DateTime dvalue = DateTime.MinValue;
                if (DateTime.TryParse(svalue, out dvalue))
                {
                    value = dvalue;
                }

                dvalue = (DateTime)value;
                if (dvalue < minvalue || dvalue > maxvalue)
                {
                    dvalue = minvalue;
                }
                value = dvalue;
            }
            else if (obj.GetType() == dataType)
            {
                // Check the type
                value = obj;
            }
            else
            {
                try
                {
                    // Any other requested type that differs from obj's runtime type is tried as an
                    // enum name or number. A non-enum type or an unknown name throws here and
                    // keeps the default.
                    value = Enum.Parse(dataType, svalue);
                }
                catch (Exception)
                {
                }
            }
            return value;
        }
    }
}
