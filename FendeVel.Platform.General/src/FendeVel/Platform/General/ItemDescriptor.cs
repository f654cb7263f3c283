using System;

namespace FendeVel.Platform.General
{
    /// <summary>Top level collectible object</summary>
    public class ItemDescriptor : IComparable<ItemDescriptor>, IEquatable<ItemDescriptor>
    {
        /// <summary>Construct</summary>
        public ItemDescriptor()
        {
            _init();
        }

        /// <summary>Construct with code</summary>
        public ItemDescriptor(String code)
        {
            _init();
            Code = code;
            // Name defaults to the code.
            Name = code;
        }

        /// <summary>Construct with item</summary>
        public ItemDescriptor(ItemDescriptor item)
        {
            // No _init here. _assign does not copy TypeID, so a copy keeps TypeID at 0.
            _assign(item);
        }

        /// <summary>Construct with code/name</summary>
        public ItemDescriptor(String code, String name)
        {
            _init();
            Code = code;
            Name = name;
        }
        /// <summary>Construct with code/name/description</summary>
        public ItemDescriptor(String code, String name, String description)
        {
            _init();
            Code = code;
            Name = name;
            Description = description;
        }

        /// <summary>INTERNAL: Assign ID item properties only</summary>
        private void _assign(ItemDescriptor item)
        {
            ID = item.ID;
            ParentID = item.ParentID;
            Sequence = item.Sequence;
            Code = item.Code;
            Name = item.Name;
            Description = item.Description;
            Value = item.Value;
        }

        /// <summary>INTERNAL: Initialize the item</summary>
        private void _init()
        {
            // TypeID is not reset here, so Init() leaves it as it was.
            ID = 0;
            ParentID = 0;
            Sequence = -1;
            Code = String.Empty;
            Name = String.Empty;
            Description = String.Empty;
            Value = 0.0;
        }

        /// <summary>Get item ID</summary>
        public int ID { get; private set; }

        /// <summary>Get/set a type id for use in your derived item</summary>
        public int TypeID { get; set; }

        /// <summary>Get/set the parent id</summary>
        public int ParentID { get; set; }

        /// <summary>Get/set sequence</summary>
        public int Sequence { get; set; }

        /// <summary>get/set item code</summary>
        public String Code { get; set; }

        /// <summary>Get/set item name</summary>
        public String Name { get; set; }

        /// <summary>Get/set the description</summary>
        public String Description { get; set; }

        /// <summary>Get/set numeric value</summary>
        public double Value { get; set; }

        /// <summary>Init</summary>
        public virtual void Init()
        {
            _init();
        }
        /// <summary>Assign</summary>
        public virtual void Assign(ItemDescriptor item)
        {
            _assign(item);
        }

        /// <summary>Set the id</summary>
        public void SetID(int id)
        {
            ID = id;
        }

        /// <summary>Display code and name</summary>
        public override String ToString()
        {
            // With empty Code and Name this yields ": ".
            return Code + ": " + Name;
        }

        /// <summary>Get a name description for this list item</summary>
        public String NameDescription()
        {
            return Name + ": " + Description;
        }

        #region Compare operators

        /// <summary>Operator =</summary>
        public static bool operator ==(ItemDescriptor i1, ItemDescriptor i2) { return (Compare(i1, i2) == 0); }

        /// <summary>Operator !=</summary>
        public static bool operator !=(ItemDescriptor i1, ItemDescriptor i2) { return (Compare(i1, i2) != 0); }

        /// <summary>Operator &lt;</summary>
        public static bool operator <(ItemDescriptor i1, ItemDescriptor i2) { return (Compare(i1, i2) < 0); }

        /// <summary>Operator &lt;=</summary>
        public static bool operator <=(ItemDescriptor i1, ItemDescriptor i2) { return (Compare(i1, i2) <= 0); }

        /// <summary>Operator &gt;</summary>
        public static bool operator >(ItemDescriptor i1, ItemDescriptor i2) { return (Compare(i1, i2) > 0); }

        /// <summary>Operator &gt;=</summary>
        public static bool operator >=(ItemDescriptor i1, ItemDescriptor i2) { return (Compare(i1, i2) >= 0); }

        #endregion


        #region IEquatable Members

        /// <summary>Override default equality</summary>
        public override bool Equals(object other)
        {
            // The type test comes before the cast, so any other type gives false instead of an
            // InvalidCastException.
            return (other != null && other is ItemDescriptor && (Compare(this, (ItemDescriptor)other) == 0));
        }
        /// <summary>Overload default</summary>
        public bool Equals(ItemDescriptor other)
        {
            // Equality follows Compare: items are equal when ID, Code and Name match. ParentID,
            // Sequence, Description, Value and TypeID are ignored.
            return Compare(this, other) == 0;
        }

        #endregion

        #region IComparable<ItemDescriptor> Members

        /// <summary>Compare to another item (uses the static call)</summary>
        public int CompareTo(ItemDescriptor other)
        {
            return Compare(this, other);
        }

        #endregion

        /// <summary>Allow comparing by id only</summary>
        public override int GetHashCode()
        {
            const int fit = 23;
            const int factor = 37;
            // Depends on ID only, matching Compare, since equal items share an ID. The value is
            // 851 + ID, so ID 5 gives 856. Calling SetID while the item is in a hashed collection
            // changes its hash.
            return unchecked(fit * factor) + ID;
        }

        /// <summary>Compare two descriptors</summary>
        /// <param name="i1">First item to compare</param>
        /// <param name="i2">Second item to compare</param>
        /// <returns>Less is -1, greater +1, and equal is 0.</returns>
        public static int Compare(ItemDescriptor i1, ItemDescriptor i2)
        {
            int result;
            // When ReferenceCompare returns true its result is final; otherwise both items are
            // dereferenced below.
            if (DataHelper.ReferenceCompare(i1, i2, out result))
            {
                return result;
            }

            // Sort by code
            result = (i1.ID < i2.ID) ? -1 : ((i1.ID > i2.ID) ? 1 : 0);
            // Order is ID, then Code, then Name; Code and Name only break ties between equal IDs.
            if (result == 0)
            {
                // String.Compare without options is culture-sensitive and case-sensitive, and null
                // sorts before any string.
                result = String.Compare(i1.Code, i2.Code);
            }
            if (result == 0)
            {
                result = String.Compare(i1.Name, i2.Name);
            }
            return result;
        }
    }
}
