/*
 * Describes one dynamic property of a Chameleon and also stores its data: a current, an initial
 * and a default value, all created equal from a SpecificationProperty. Every value is stored and
 * read through DataHelper.VerifyValue with PropertyType, so the three copies stay in the same form
 * for DataHelper.Compare, which drives Changed and IsDefaultValue. The PropertyDescriptor
 * overrides let a property grid read and write values; GetValue and SetValue look the property up
 * by Name in the Chameleon passed as component. Equality, ordering and hashing use Name only. The
 * includer and comparer classes at the end filter lists by Changed and sort by Category and
 * DisplayName.
 */
namespace FendeVel.Platform.General
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  //--------------------------------------------------------------------------------
  //------------------------------------------------------------------------------
  /// <summary>
  /// ChameleonProperty - property with isDefaultValue()
  /// </summary>
  public class ChameleonProperty : PropertyDescriptor, System.IComparable<ChameleonProperty>, System.IEquatable<ChameleonProperty>
  {
    /// <summary>
    /// Built lazily by the Attributes getter and then reused.
    /// </summary>
    private AttributeCollection mAttributeCollection;

    //------------------------------------------------------------------------------
    private const string DefaultCategory  = "Misc";
    /// <summary>
    /// These fields back the read-only overrides below; after _init, Assign is the only place that
    /// writes them.
    /// </summary>
    private string mDisplayName;          //now inherited as read-only from PropertyDescriptor
    private string mDescription;          //now inherited as read-only from PropertyDescriptor
    private string mCategory;             //now inherited as read-only from PropertyDescriptor
    private bool mBrowsable;              //now inherited as read-only from PropertyDescriptor
    private bool mReadOnly;               //now inherited as read-only from PropertyDescriptor
    private System.Type mPropertyType;    //now inherited as read-only from PropertyDescriptor

    /// <summary>
    /// mValue is the current value, mInitialValue is the baseline for Changed, and mDefaultValue is
    /// the target of ResetValue and IsDefaultValue.
    /// </summary>
    private object mValue;
    private object mDefaultValue;
    private object mInitialValue;

    //------------------------------------------------------------------------------
    private void _init()
    {
      mDisplayName = string.Empty;
      mDescription = string.Empty;
      mCategory    = DefaultCategory;
      // Assign never sets mBrowsable, so every property built from a specification stays
      // browsable.
      mBrowsable   = true;
      mReadOnly    = false;
      mPropertyType= typeof(string);
      mValue       = null;
      mInitialValue= null;
      mDefaultValue= null;

      // IsRequired starts false, and Assign does not copy the specification's Required flag into
      // it.
      IsRequired   = false;
    }

    //------------------------------------------------------------------------------
    public void Assign(SpecificationProperty specProperty)
    {
      // Label becomes DisplayName, so grids and the DisplayName comparer show and sort by the
      // label, not by Name.
      mDisplayName = specProperty.Label;
      mDescription = specProperty.Description;
      mCategory    = specProperty.Category;
      mReadOnly    = specProperty.ReadOnly;
      mPropertyType= specProperty.DataType;
      // mValue, the initial and the default copies are all passed through VerifyValue, so Changed
      // compares values of the same form.
      mValue       = DataHelper.VerifyValue(PropertyType, specProperty.DefaultValue);
      mInitialValue= DataHelper.VerifyValue(PropertyType, specProperty.DefaultValue);
      mDefaultValue= DataHelper.VerifyValue(PropertyType, specProperty.DefaultValue);
    }

    //--
    public ChameleonProperty(SpecificationProperty specProperty)
      : base(specProperty.Name, new Attribute[] { })
    {
      // _init runs first so the fields Assign does not touch still get their defaults.
      _init();

      Assign(specProperty);
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// Changed - Bool from comparison with initial value!
    /// Used by ManageConfiguration to determine if control changed.
    /// </summary>
    public bool Changed
    {
      get
      {
        // Example: with initial "a", setting the value to "b" gives a non-zero compare and true;
        // setting it back to "a" gives false again.
        return DataHelper.Compare(mValue, mInitialValue) != 0;
      }
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// ResetValue - to mDefaultValue and !Changed
    /// </summary>
    public void ResetValue()
    {
      // A null default leaves the value as it is, matching CanResetValue returning false. The
      // value goes to the default, not the initial value, so Changed stays true when those two
      // differ.
      if (mDefaultValue != null)
      {
        mValue = mDefaultValue;
      }
    }

    //------------------------------------------------------------------------------
    public override System.Type ComponentType
    {
      get
      {
        // Tells ComponentModel that this descriptor applies to Chameleon components.
        return typeof(Chameleon);
      }
    }

    //------------------------------------------------------------------------------
    // (read-only)
    public override string DisplayName
    {
      get
      {
        return mDisplayName;
      }
    }

    //------------------------------------------------------------------------------
    // (read-only)
    public override string Description
    {
      get
      {
        return mDescription;
      }
    }

    //------------------------------------------------------------------------------
    // (read-only)
    public override System.Type PropertyType
    {
      get
      {
        return mPropertyType;
      }
    }

    //------------------------------------------------------------------------------
    // (read-only)
    public override string Category
    {
      get
      {
        return mCategory;
      }
    }

    //------------------------------------------------------------------------------
    // (read-only)
    public override bool IsBrowsable
    {
      get
      {
        return mBrowsable;
      }
    }

    //------------------------------------------------------------------------------
    // (read-only)
    /// <summary>
    /// NOTE: ComponentEditor (PropertyGrid) crash if all properties are readonly
    /// </summary>
    public override bool IsReadOnly
    {
      get
      {
        return mReadOnly;
      }
    }

    //------------------------------------------------------------------------------
    public bool IsRequired { get; set; }

    //------------------------------------------------------------------------------
    public object Value
    {
      get
      {
        // Each read passes the stored value through VerifyValue again with the current
        // PropertyType.
        return DataHelper.VerifyValue(PropertyType, mValue);
      }
      set
      {
        // Every write is verified against PropertyType before it is stored, which keeps mValue
        // comparable with the initial and default copies.
        mValue = DataHelper.VerifyValue(PropertyType, value);
      }
    }

    //------------------------------------------------------------------------------
    public object InitialValue
    {
      get
      {
        return DataHelper.VerifyValue(PropertyType, mInitialValue);
      }
      set
      {
        mInitialValue = DataHelper.VerifyValue(PropertyType, value);
      }
    }

    //------------------------------------------------------------------------------
    public object DefaultValue
    {
      get
      {
        return DataHelper.VerifyValue(PropertyType, mDefaultValue);
      }
      set
      {
        mDefaultValue = DataHelper.VerifyValue(PropertyType, value);
      }
    }

    //------------------------------------------------------------------------------
    public string ToPropertyString()
    {
      // A null value prints as empty, so a property named Size with no value gives "Size=".
      return string.Format("{0}={1}", Name, (Value != null) ? Value : string.Empty);
    }

    //------------------------------------------------------------------------------
    public override string ToString()
    {
      // The current value is shown after verification, while the initial and default values are
      // shown as stored.
      return string.Format("{0} Current: {1} Initial: {2} Default: {3}", 
        Name, 
        (Value == null) ? "null" : Value,
        (mInitialValue == null) ? "null" : mInitialValue,
        (mDefaultValue == null) ? "null" : mDefaultValue);
    }

    //------------------------------------------------------------------------------
    public bool IsDefaultValue
    {
      get
      {
        // True when the current value compares equal to the default. DropDefaults uses this to
        // decide which config entries to remove.
        return DataHelper.Compare(mValue, mDefaultValue) == 0;
      }
    }

    //------------------------------------------------------------------------------
    protected override AttributeCollection CreateAttributeCollection()
    {
      // The three attributes come from the current field values, and the result is cached for
      // Attributes.
      var attribs = new List<Attribute>();
      attribs.Add(new BrowsableAttribute(IsBrowsable));
      attribs.Add(new ReadOnlyAttribute(IsReadOnly));
      attribs.Add(new CategoryAttribute(Category));

      mAttributeCollection = new AttributeCollection(attribs.ToArray());
      return mAttributeCollection;
    }

    //------------------------------------------------------------------------------
    protected override void FillAttributes(System.Collections.IList attributeList)
    {
      // Reading Attributes here creates the cached collection if needed, so the list gets the same
      // three attributes.
      foreach (Attribute attrib in Attributes)
      {
        attributeList.Add(attrib);
      }
    }

    //------------------------------------------------------------------------------
    public override AttributeCollection Attributes
    {
      get
      {
        // Once built, the collection is kept; changing the fields later does not rebuild it.
        if (mAttributeCollection == null)
        {
          CreateAttributeCollection();
        }

        return mAttributeCollection;
      }
    }

    //------------------------------------------------------------------------------
    protected override Attribute[] AttributeArray
    {
      get
      {
        // Copies the cached attributes into a fresh array. The setter instead replaces the cache
        // with the given attributes.
        var attributes = new Attribute[Attributes.Count];
        int i = 0;
        foreach (Attribute attrb in Attributes)
        {
          attributes[i++] = attrb;
        }

        return attributes;
      }
      set
      {
        mAttributeCollection = new AttributeCollection(value);
      }
    }


    //------------------------------------------------------------------------------
    public override bool CanResetValue(object component)
    {
      //NOTE: if false, then ResetValue will not be called
      return mDefaultValue != null;
    }

    //------------------------------------------------------------------------------
    public override void ResetValue(object component)
    {
      // The component argument is ignored; this instance resets its own value.
      ResetValue();
    }

    //------------------------------------------------------------------------------
    public override object GetValue(object component)
    {
      object value = null;
      var chameleon = component as Chameleon;
      if (chameleon != null)
      {
        // Uses the dictionary indexer, so a component without a property of this Name throws
        // KeyNotFoundException rather than returning null.
        var chamProp = chameleon.Properties[Name];
        if (chamProp != null)
        {
          value = chamProp.Value;
          if (value == null)
          {
            // A null value of a value type is replaced by that type's default instance, for
            // example 0 for int, so a grid never receives null for it.
            if (chamProp.PropertyType.IsValueType)
            {
              value = System.Activator.CreateInstance(chamProp.PropertyType);
            }
          }
        }
      }
      return value;
    }

    //------------------------------------------------------------------------------
    public override void SetValue(object component, object value)
    {
      var chameleon = component as Chameleon;
      if (chameleon != null)
      {
        // The value goes to the property with this Name in the given component, which need not be
        // this same descriptor instance.
        var chamProp = chameleon.Properties[Name];
        if (chamProp != null)
        {
          chamProp.Value = value;
        }
      }
    }

    //------------------------------------------------------------------------------
    public override bool ShouldSerializeValue(object component)
    {
      // Always false, so designers never treat the value as needing to be written out.
      return false;
    }

    //--------------------------------
    // IEquatable<ChameleonProperty> Members
    //--------------------------------
    public static bool operator ==(ChameleonProperty i1, ChameleonProperty i2)
    {
      // Every comparison operator goes through Compare, so two descriptors with the same Name are
      // equal whatever their values.
      return Compare(i1, i2) == 0;
    }

    //--
    public static bool operator !=(ChameleonProperty i1, ChameleonProperty i2)
    {
      return Compare(i1, i2) != 0;
    }

    //--
    public static bool operator <(ChameleonProperty i1, ChameleonProperty i2)
    {
      return Compare(i1, i2) < 0;
    }

    //--
    public static bool operator <=(ChameleonProperty i1, ChameleonProperty i2)
    {
      return Compare(i1, i2) <= 0;
    }

    //--
    public static bool operator >(ChameleonProperty i1, ChameleonProperty i2)
    {
      return Compare(i1, i2) > 0;
    }

    //--
    public static bool operator >=(ChameleonProperty i1, ChameleonProperty i2)
    {
      return Compare(i1, i2) >= 0;
    }

    #region Custom Members
    //--------------------------------
    // Custom Members
    //--------------------------------
    public override bool Equals(object other)
    {
      // Anything that is not a ChameleonProperty, including null, is unequal.
      return (other != null) && (other is ChameleonProperty) && (Compare(this, (ChameleonProperty)other) == 0);
    }

    //--
    public bool Equals(ChameleonProperty other)
    {
      return Compare(this, other) == 0;
    }

    //--
    public int CompareTo(ChameleonProperty other)
    {
      return Compare(this, other);
    }

    //--
    public override int GetHashCode()
    {
        unchecked // Overflow is fine, just wrap
        {
            // The constant 23 * 37 = 851 plus the name's hash. Hashing by Name alone agrees with
            // Equals, which also compares only names.
            int hash = 23 * 37;
            hash += this.Name.GetHashCode();
            return hash;
        }
    }

    //------------------------------------------------------------------------------
    public static int Compare(ChameleonProperty i1, ChameleonProperty i2)
    {
      int result;
      // DataHelper.ReferenceCompare settles the case first whenever it returns true. Otherwise the
      // names are compared with string.Compare, which is culture-sensitive and case-sensitive.
      if (DataHelper.ReferenceCompare(i1, i2, out result))
        return result;

      result = string.Compare(i1.Name, i2.Name);

      return result;
    }
    #endregion
  }//ChameleonProperty


  /// <summary>
  /// ChameleonPropertyAllIncluder - include all ChameleonProperty instances
  /// </summary>
  public class ChameleonPropertyAllIncluder : IIncluder<ChameleonProperty>
  {
    public bool Include(ChameleonProperty chamProp)
    {
      // Lets ToList return every non-null property.
      return true;
    }
  }

  /// <summary>
  /// ChameleonPropertyChangedIncluder - include all Changed ChameleonProperty instances
  /// </summary>
  public class ChameleonPropertyChangedIncluder : IIncluder<ChameleonProperty>
  {
    public bool Include(ChameleonProperty chamProp)
    {
      // Used by Chameleon.ToChangedList to keep only properties whose Value differs from
      // InitialValue.
      return chamProp.Changed;
    }
  }

  /// <summary>
  /// ChameleonPropertyCategoryComparer - (used by: ManageConfiguration (propertyGrid))
  /// </summary>
  public class ChameleonPropertyCategoryComparer : IComparer<ChameleonProperty>
  {
    public int Compare(ChameleonProperty x, ChameleonProperty y)
    {
      int result;
      if (DataHelper.ReferenceCompare(x, y, out result))
        return result;

      // Category is the primary key and DisplayName breaks ties. "Misc"/"Width" sorts before
      // "Misc"/"Zoom" and after "Layout"/"Zoom".
      result = string.Compare(x.Category, y.Category);
      if (result == 0)
      {
        result = string.Compare(x.DisplayName, y.DisplayName);
      }

      return result;
    }
  }

  /// <summary>
  /// ChameleonPropertyDisplayNameComparer - (used by: ManageConfiguration (comboBox))
  /// </summary>
  public class ChameleonPropertyDisplayNameComparer : IComparer<ChameleonProperty>
  {
    public int Compare(ChameleonProperty x, ChameleonProperty y)
    {
      int result;
      if (DataHelper.ReferenceCompare(x, y, out result))
        return result;

      // Sorts by DisplayName only, so equal labels compare as 0 regardless of Name.
      result = string.Compare(x.DisplayName, y.DisplayName);

      return result;
    }
  }

}//namespace
