/*
 * Holds a named set of ChameleonProperty values built from a Specification and shows them to
 * System.ComponentModel as if they were real properties. The TypeDescriptionProvider attribute
 * routes descriptor requests for a Chameleon instance to ChameleonTypeDescriptionProvider, which
 * asks the instance for its cached ChameleonTypeDescriptor. That descriptor hands out the
 * ChameleonProperty objects themselves as the property list. Assign rebuilds the dictionary and
 * clears the cache, so the next request sees the new set. The indexer, TryGetValue and the list
 * methods read and write the same dictionary the descriptors use.
 */
namespace FendeVel.Platform.General
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq;
  //--------------------------------------------------------------------------------


  //--------------------------------------------------------------------------------
  [TypeDescriptionProvider(typeof(ChameleonTypeDescriptionProvider))]
  public class Chameleon
  {
    //------------------------------------------------------------------------------
    private const string DefaultName = "ClassName";

    /// <summary>
    /// Hidden from property grids so only the dynamic properties appear. Keys are property names.
    /// Replacing the dictionary through this setter does not clear the cached descriptor; only
    /// Assign does.
    /// </summary>
    [BrowsableAttribute(false), ReadOnly(true)]
    public Dictionary<string, ChameleonProperty> Properties
    {
      get;
      set;
    }
    //------------------------------------------------------------------------------
    private ChameleonTypeDescriptor mTypeDescriptor;

    //------------------------------------------------------------------------------
    private void _init()
    {
      Properties = new Dictionary<string, ChameleonProperty>();
      Name = DefaultName;
    }

    //------------------------------------------------------------------------------
    public void Assign(Specification spec)
    {
      // The old dictionary is discarded, not merged. If the specification repeats a name, the
      // later entry overwrites the earlier one.
      _init();

      Name = spec.Name;
      foreach (var prop in spec.Properties)
      {
        Properties[prop.Name] = new ChameleonProperty(prop);
      }

      // Cleared so the next GetTypeDescriptor call builds its collection from the new properties
      // instead of the old ones.
      mTypeDescriptor = null;
    }

    //--
    public Chameleon() { _init(); }
    public Chameleon(Specification spec)
    {
      Assign(spec);
    }

    //--
    [BrowsableAttribute(false), ReadOnly(true)]
    public string Name { get; set; }

    //------------------------------------------------------------------------------
    [Browsable(false)]
    public bool Changed
    {
      get
      {
        // True as soon as any property's Value differs from its InitialValue; an empty dictionary
        // gives false.
        foreach (var pair in Properties)
        {
          if (pair.Value.Changed) return true;
        }
        return false;
      }
    }

    //------------------------------------------------------------------------------
    public object this[string name]
    {
      get
      {
        ChameleonProperty chamProperty;
        if (Properties.TryGetValue(name, out chamProperty))
        {
          return chamProperty.Value;
        }

        // Unknown names throw instead of returning null; TryGetValue is the non-throwing read.
        throw new ArgumentException(string.Format("'{0}' not a property that I know of", name));
      }
      set
      {
        ChameleonProperty chamProperty;
        if (Properties.TryGetValue(name, out chamProperty))
        {
          chamProperty.Value = value;
          // The setter only updates existing properties and never adds a new name, so an unknown
          // name throws just as in the getter.
          return;
        }

        throw new ArgumentException(string.Format("'{0}' not a property that I know of", name));
      }
    }

    //------------------------------------------------------------------------------
    public override string ToString()
    {
      return Name;
    }

    //------------------------------------------------------------------------------
    public List<ChameleonProperty> ToList()
    {
      return ToList(new ChameleonPropertyAllIncluder());
    }

    //------------------------------------------------------------------------------
    public List<ChameleonProperty> ToChangedList()
    {
      return ToList(new ChameleonPropertyChangedIncluder());
    }

    //------------------------------------------------------------------------------
    public List<ChameleonProperty> ToList(IIncluder<ChameleonProperty> includer)
    {
      var setList = new List<ChameleonProperty>();
      foreach (var pair in Properties)
      {
        var chamProperty = pair.Value;

        // Null entries are skipped here, so an includer never receives null.
        if (chamProperty == null)
          continue;

        if (includer.Include(chamProperty))
          setList.Add(chamProperty);
      }

      return setList;
    }

    //------------------------------------------------------------------------------
    public virtual bool TryGetValue(string name, out object value)
    {
      // value stays null whenever the name is unknown, and the method then returns false.
      value = null;
      ChameleonProperty chamProp;
      if (Properties.TryGetValue(name, out chamProp))
      {
        value = chamProp.Value;
        return true;
      }
      return false;
    }

    public bool TryGetProperty(string name, out ChameleonProperty chamProp)
    {
      // Hands out the stored descriptor itself, so setting its Value changes this Chameleon.
      return Properties.TryGetValue(name, out chamProp);
    }

    //------------------------------------------------------------------------------
    public ChameleonTypeDescriptor GetTypeDescriptor(ICustomTypeDescriptor parent)
    {
      // Built once and reused. The parent passed on later calls is ignored until Assign clears the
      // cache.
      if (mTypeDescriptor == null)
      {
        mTypeDescriptor = new ChameleonTypeDescriptor(parent, this);
      }
      return mTypeDescriptor;
    }

  }//Chameleon

  //------------------------------------------------------------------------------
  /// <summary>
  /// Get collection of ChameleonProperty objects from the ChameleonTypeDescriptor 
  /// instead of directly getting PropertyDescriptor instances.
  /// </summary>
  public class ChameleonTypeDescriptor : CustomTypeDescriptor
  {
    /// <summary>
    /// Filled once in the constructor; it stays null when the instance is not a Chameleon.
    /// </summary>
    private PropertyDescriptorCollection mCollection;

    //------------------------------------------------------------------------------
    public ChameleonTypeDescriptor(ICustomTypeDescriptor parent, object instance)
      : base(parent)
    {
      var chameleon = instance as Chameleon;
      if (chameleon != null)
      {
        //get ChameleonProperty descriptors and assign to collection
        CreatePropertyDescriptorCollection(chameleon);
      }
    }

    //------------------------------------------------------------------------------
    private void CreatePropertyDescriptorCollection(Chameleon chameleon)
    {
      var list = new List<PropertyDescriptor>();

      foreach (var pair in chameleon.Properties)
      {
        // Each ChameleonProperty is itself a PropertyDescriptor, so it goes into the collection
        // directly. The collection is a snapshot of the dictionary at this moment.
        list.Add(pair.Value);
      }

      mCollection = new PropertyDescriptorCollection(list.ToArray());
    }

    //------------------------------------------------------------------------------
    public override PropertyDescriptorCollection GetProperties()
    {
      return mCollection;
    }

    //------------------------------------------------------------------------------
    public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      // The attribute filter is ignored; every caller gets the same full collection.
      return mCollection;
    }

  }//ChameleonTypeDescriptor

  //------------------------------------------------------------------------------
  /// <summary>
  /// A type descriptor to use with the Chameleon class.
  /// </summary>
  public class ChameleonTypeDescriptionProvider : TypeDescriptionProvider
  {
    /// <summary>
    /// Taken once from TypeDescriptor.GetProvider(typeof(Chameleon)) and passed to the base class,
    /// which forwards every call not overridden here to it.
    /// </summary>
    private static TypeDescriptionProvider defaultTypeProvider =
       TypeDescriptor.GetProvider(typeof(Chameleon));

    //------------------------------------------------------------------------------
    public ChameleonTypeDescriptionProvider()
      : base(defaultTypeProvider)
    {

    }

    //------------------------------------------------------------------------------
    public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
    {
      // The default descriptor becomes the parent of the Chameleon's own descriptor, so only the
      // property list is replaced.
      var baseDescriptor = base.GetTypeDescriptor(objectType, instance);
      var chameleon = instance as Chameleon;
      if (chameleon != null)
      {
        return chameleon.GetTypeDescriptor(baseDescriptor);
      }
      // Non-Chameleon or null instances get the default descriptor unchanged.
      return baseDescriptor;
    }

  }//ChameleonTypeDescriptionProvider

} //namespace
