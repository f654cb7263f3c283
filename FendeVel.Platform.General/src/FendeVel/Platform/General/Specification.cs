/*
 * Describes a property set in a form XmlSerializer can read and write. A Specification names the
 * set and lists SpecificationProperty entries, each with a name, label, category, type and default
 * value. Type and object members are XmlIgnore and travel as text through DataTypeString and
 * DefaultValueAsString, and the default is converted against DataType by DataHelper.VerifyValue.
 * Chameleon.Assign turns a Specification into live ChameleonProperty objects.
 */
namespace FendeVel.Platform.General
{
  using System.Collections.Generic;
  using System.Xml.Serialization;
  //------------------------------------------------------------------------------
  //------------------------------------------------------------------------------
  //------------------------------------------------------------------------------
  [XmlRoot("PropertySpec", Namespace = "", IsNullable = false)]
  public class SpecificationProperty
  {
    //------------------------------------------------------------------------------
    private const string DefaultName     = "new";
    private const string DefaultLabel    = "label";
    private const string DefaultCategory = "Misc";
    /// <summary>
    /// Backing field so the Name setter can trim.
    /// </summary>
    private string mName;
    private object mDefaultValue;
    private object mCurrentValue;

    //------------------------------------------------------------------------------
    private void _init()
    {
      Name         = DefaultName;
      Label        = DefaultLabel;
      Category     = DefaultCategory;
      Description  = string.Empty;
      Notes        = string.Empty;
      ReadOnly     = false;
      Required     = false;
      Values       = string.Empty;
      // Name holds the string "new" at this point, so the default DataType is string.
      DataType     = Name.GetType();
      mDefaultValue= null;
      mCurrentValue= null;
    }

    //--------------------------------
    // XML properties
    //--------------------------------
    public SpecificationProperty() { _init(); }

    public string Name
    {
      get
      {
        return mName;
      }
      set
      {
        // Stored trimmed, so " size " becomes "size"; Name must not be null.
        mName = value.Trim();
      }
    }

    //--
    public string Label        { get; set; }
    public string Category     { get; set; }
    public bool   ReadOnly     { get; set; }
    public bool   Required     { get; set; }    //NOTE: ComponentEditor (PropertyGrid) crash if all properties are readonly
    public string Description  { get; set; }
    public string Notes        { get; set; }
    public string DataTypeString {
      get {
        // Written as the type's full name, for example "System.Int32".
        return DataType.ToString();
      }
      set {
        // Type.GetType returns null for a name it cannot resolve, which leaves DataType null.
        // DefaultValue verifies against DataType when set, so the type must be set before
        // DefaultValueAsString for the default to take that type.
        DataType = System.Type.GetType(value);
      }
    }

    public string DefaultValueAsString 
    { 
      get
      {
        return DefaultValue.ToString();
      }
      set
      {
        // The text goes through the DefaultValue setter, so VerifyValue converts it against the
        // current DataType.
        DefaultValue = value;
      }
    }
    public string Values       { get; set; }

    //--
    [XmlIgnore]
    public System.Type DataType       { get; set; }
    
    [XmlIgnore]
    public object      DefaultValue 
    {
      get
      {
        // Reads verify again, so the result follows DataType even if it changed after the default
        // was set.
        return DataHelper.VerifyValue(DataType, mDefaultValue);
      }
      set
      {
        mDefaultValue = DataHelper.VerifyValue(DataType, value);
      }
    }

    [XmlIgnore]
    public object      CurrentValue      
    {
      get
      {
        return DataHelper.VerifyValue(DataType, mCurrentValue);
      }
      set
      {
        // CurrentValue is XmlIgnore and has no string form, so it is never serialized.
        mCurrentValue = DataHelper.VerifyValue(DataType, value);
      }
    }

    //--------------------------------
    // Methods
    //--------------------------------
    //------------------------------------------------------------------------------
    public int CompareValueTo(object compareValue)
    {
      // Both compare methods go through DataHelper.Compare with the verified value as the first
      // argument.
      return DataHelper.Compare(CurrentValue, compareValue);
    }

    //------------------------------------------------------------------------------
    public int CompareDefaultValueTo(object compareValue)
    {
      return DataHelper.Compare(DefaultValue, compareValue);
    }

    //------------------------------------------------------------------------------
    public override string ToString()
    {
      return string.Format("Name={0}: Label={1}", Name, Label);
    }
  }//SpecificationProperty


  //------------------------------------------------------------------------------
  //------------------------------------------------------------------------------
  [XmlRoot("Specification", Namespace = "", IsNullable = false)]
  public class Specification
  {
    //------------------------------------------------------------------------------
    private const string DefaultName = "Spec";

    //------------------------------------------------------------------------------
    private void _init()
    {
      Name = DefaultName;
      // The lists start empty rather than null.
      Properties = new List<SpecificationProperty>();
      Categories = new List<string>();
    }

    //--
    public Specification() { _init(); }
    public Specification(string name)
    {
      _init();
      Name = name;
    }


    //--------------------------------
    // XML Properties
    //--------------------------------
    public List<string> Categories { get; set; }
    public string       Name       { get; set; }

    public List<SpecificationProperty> Properties { get; set; }

    //--------------------------------
    // Methods
    //--------------------------------
    public SpecificationProperty FindByName(string name)
    {
      // Returns the first exact, case-sensitive match, or null. With repeated names the first one
      // wins here, though Chameleon.Assign keeps the last.
      foreach (var prop in Properties)
      {
        if (string.Compare(prop.Name, name) == 0)
          return prop;
      }
      return null;
    }

    //--
    public SpecificationProperty FindByLabel(string label)
    {
      // Same search as FindByName, but by Label.
      foreach (var prop in Properties)
      {
        if (string.Compare(prop.Label, label) == 0)
          return prop;
      }
      return null;
    }

    //--
    public bool TryGetProperty(string name, out SpecificationProperty specProp)
    {
      // Same as FindByName but reports success through the return value.
      specProp = null;
      foreach (var prop in Properties)
      {
        if (string.Compare(name, prop.Name) == 0)
        {
          specProp = prop;
          break;
        }
      }
      return specProp != null;
    }


    //------------------------------------------------------------------------------
    public override string ToString()
    {
      return Name;
    }
  }//Specification
}//namespace
