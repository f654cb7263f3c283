/*
 * Pairs a value with a Type and keeps a current and an initial copy, applying
 * DataHelper.VerifyValue against DataType whenever a value is read or set through the properties.
 * Equality and ordering compare only the current values through DataHelper.Compare. Two instances
 * holding equal values are therefore equal whatever their initial values.
 */
namespace FendeVel.Platform.General
{
  using System;
  using System.Xml.Serialization;
  //------------------------------------------------------------------------------


  //------------------------------------------------------------------------------
  internal class CoObject : IComparable<CoObject>, IEquatable<CoObject>
  {
    private object mValue;
    private object mInitialValue;

    //------------------------------------------------------------------------------
    private void _init()
    {
      // Without an argument the object holds empty strings typed as string.
      mValue = string.Empty;
      mInitialValue = string.Empty;
      DataType = typeof(string);
    }

    //------------------------------------------------------------------------------
    private void Assign(object obj)
    {
      // The type comes from the object itself, so obj must not be null. The fields are stored
      // without verification here, but every read through Value and InitialValue still verifies
      // them.
      DataType = obj.GetType();
      mValue = obj;
      mInitialValue = obj;
    }

    //------------------------------------------------------------------------------
    public CoObject() { _init(); }
    public CoObject(object obj)
    {
      Assign(obj);
    }
    public CoObject(Type t, object obj)
    {
      // DataType comes from t; obj is verified against it.
      DataType = t;
      Value = obj;
      // InitialValue starts equal to Value, both verified against t.
      InitialValue = obj;
    }


    /// <summary>
    /// DataType has a private setter, so only the constructors choose it.
    /// </summary>
    [XmlIgnore]
    public Type DataType { get; private set; }


    //------------------------------------------------------------------------------
    [XmlIgnore]
    public object Value
    {
      get
      {
        return DataHelper.VerifyValue(DataType, mValue);
      }
      set
      {
        mValue = DataHelper.VerifyValue(DataType, value);
      }
    }

    //------------------------------------------------------------------------------
    public object InitialValue
    {
      get
      {
        return DataHelper.VerifyValue(DataType, mInitialValue);
      }
      set
      {
        mInitialValue = DataHelper.VerifyValue(DataType, value);
      }
    }


    //--------------------------------
    // IEquatable<CoObject> Members
    //--------------------------------
    public static bool operator ==(CoObject i1, CoObject i2)
    {
      return Compare(i1, i2) == 0;
    }

    //--
    public static bool operator !=(CoObject i1, CoObject i2)
    {
      return Compare(i1, i2) != 0;
    }

    //--
    public static bool operator <(CoObject i1, CoObject i2)
    {
      return Compare(i1, i2) < 0;
    }

    //--
    public static bool operator <=(CoObject i1, CoObject i2)
    {
      return Compare(i1, i2) <= 0;
    }

    //--
    public static bool operator >(CoObject i1, CoObject i2)
    {
      return Compare(i1, i2) > 0;
    }

    //--
    public static bool operator >=(CoObject i1, CoObject i2)
    {
      return Compare(i1, i2) >= 0;
    }

    #region Custom Members
    //--------------------------------
    // Custom Members
    //--------------------------------
    public override bool Equals(object other)
    {
      return (other != null) && (other is CoObject) && (Compare(this, (CoObject)other) == 0);
    }

    //--
    public bool Equals(CoObject other)
    {
      return Compare(this, other) == 0;
    }

    //--
    public int CompareTo(CoObject other)
    {
      return Compare(this, other);
    }

    //--
    public override int GetHashCode()
    {
      // Constant, so equal instances always share a hash; it gives hash tables no spread between
      // instances.
      return 23;
    }

    //------------------------------------------------------------------------------
    public static int Compare(CoObject i1, CoObject i2)
    {
      // The same reference gives 0 and a null sorts before any instance; otherwise the verified
      // current values decide. For example, Compare(null, x) is -1.
      if (ReferenceEquals(i1, i2)) return 0;
      if (ReferenceEquals(i1, null)) return -1;
      if (ReferenceEquals(i2, null)) return 1;
      return DataHelper.Compare(i1.Value, i2.Value);
    }
    #endregion
  }//CoObject
}//namespace
