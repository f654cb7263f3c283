using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
namespace FendeVel.Platform.General {
    /// <summary>
    /// Configuration option/value pair
    /// </summary>
    public class ConfigProperty {
        private String m_key;
        private String m_value;
        private List<ConfigProperty> m_elements;
        public const string PrefixAdd = "+ "; //New items
        public const string PrefixRead = "# ";  //Requested items
        public const string PrefixDrop = "- "; //Dropped items
        public const string BnfPrefixSet = "SET "; //Requested items
        public const string BnfPrefixAdd = "ADD "; //New items
        public const string BnfPrefixDrop = "DROP "; //Dropped items

        /// <summary>
        /// This shared instance is returned by Empty on every call, so anyone who mutates it
        /// changes the value seen by all other callers.
        /// </summary>
        private static readonly ConfigProperty s_empty = new ConfigProperty() { Key = String.Empty };

        /// <summary>
        /// Expands a value from a platform variable if specified.
        /// </summary>
        /// <returns>A value from the platform variable collection if variable exists; otherwise,the 
        /// specified value.</returns>
        protected String expandValue() {
            return expandValue(m_key, m_value);
        }

        /// <summary>
        /// Provides an opportunity to expand a platform variable.
        /// </summary>
        /// <param name="key">The property key name.</param>
        /// <param name="value">The property value.</param>
        /// <returns>An expanded value from the platform variable collection if variable exists; 
        /// otherwise,the specified value. May return an empty String.value</returns>
        protected virtual String expandValue(String key, String value) {
            // Currently a no-op that only exists to be overloaded
            return value;
        }

        #region Init and Copy
        private void _init() {
            m_key = String.Empty;
            m_elements = null;
            m_value = String.Empty;
            State = ConfigState.New;
            MultiChoice = false;
            UseBraces = false;
            UseQuotes = false;
        }

        private void _assign(ConfigProperty prop) {
            if (prop == null) {
                return;
            }

            Key = prop.Key;
            State = prop.State;
            MultiChoice = prop.MultiChoice;
            UseBraces = prop.UseBraces;

            // Each child is deep-copied through the copy constructor, so editing the copy's
            // elements leaves the source tree untouched. A leaf copies only its value.
            if (prop.HasElements) {
                foreach (ConfigProperty property in prop.Elements) {
                    Add(new ConfigProperty(property));
                }
            }
            else {
                Value = prop.Value;
            }

        }

        #endregion //Init and Copy

        #region Constructors
        public ConfigProperty() {
            _init();
        }
        public ConfigProperty(String key, String value) {
            _init();
            Key = key;
            Value = value;
        }
        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="obj">the ConfigProperty to copy</param>
        /// <returns></returns>
        public ConfigProperty(ConfigProperty obj) {
            // _init is not called here, so m_value stays null when the source has elements and the
            // string fields are not reset to empty. A null source leaves every field at its
            // default, including a null Key. UseQuotes is not copied from the source.
            _assign(obj);
        }
        #endregion //Constructors

        /// <summary>
        /// Clears all configurations marked as State.New
        /// </summary>
        public void ClearAllNew() {
            // This turns every New node in the tree into Read. Other states are left as they are.
            SetStateAll(ConfigState.New, ConfigState.Read);
        }
        /// <summary>
        /// Set a state for all configurations.
        /// </summary>
        /// <param name="currentState">The current ConfigState to match.</param>
        /// <param name="newState">The resulting ConfigState after matching.</param>
        public void SetStateAll(ConfigState currentState, ConfigState newState) {
            if (State == currentState) {
                State = newState;
            }

            if (HasElements) {
                foreach (ConfigProperty property in Elements) {
                    // A parent with children is handled by recursing, which also checks the
                    // parent's own State, so inner nodes change state as well as leaves.
                    if (property.HasElements) {
                        property.SetStateAll(currentState, newState);
                    }
                    else if (property.State == currentState) {
                        property.State = newState;
                    }
                }
            }

        }
        /// <summary>
        /// Set a state for all configurations.
        /// </summary>
        /// <param name="state">The ConfigState to apply to all.</param>
        public void SetStateAll(ConfigState state) {
            State = state;

            if (HasElements) {
                foreach (ConfigProperty property in Elements) {
                    if (property.HasElements) {
                        property.SetStateAll(state);
                    }
                    else {
                        property.State = state;
                    }
                }
            }
        }
        /// <summary>
        /// Set a state for named configurations.
        /// </summary>
        /// <param name="keysDelimited">A comma delimited list of keys to update.</param>
        /// <param name="state">The ConfigState to apply to named configurations.</param>
        public void SetState(String keysDelimited, ConfigState state) {

            if (HasElements) {
                ConfigProperty prop = null;
                // Each name is looked up with Get on direct children only. Names are not trimmed,
                // and a name that is not found is skipped. A null keysDelimited throws only when
                // children exist.
                string[] keyNames = keysDelimited.Split(',');
                foreach (string keyName in keyNames) {
                    prop = this.Get(keyName);
                    if (prop != null) {
                        prop.State = state;
                    }
                }
            }

        }

        #region Properties

        /// <summary>
        /// Format this value with quotes. Used for PROPERTIES format.
        /// </summary>
        public bool UseQuotes {
            get;
            set;
        }
        /// <summary>
        /// Format this value with braces. Used for PROPERTIES format.
        /// </summary>
        public bool UseBraces {
            get;
            set;
        }
        /// <summary>
        /// Use (...) for multiple choices. Used for BNF format.
        /// </summary>
        public bool MultiChoice {
            get;
            set;
        } 
        /// <summary>
        /// The state of this configuration.
        /// </summary>
        public ConfigState State {
            get;
            set;
        }
        /// <summary>
        /// Is this a new configuration.
        /// </summary>
        public bool IsNew {
            get { return State == ConfigState.New; }
        }
        /// <summary>
        /// Is this a requested configuration.
        /// </summary>
        public bool IsRead {
            get { return State == ConfigState.Read; }
        }
        /// <summary>
        /// Is this a dropped configuration.
        /// </summary>
        public bool IsDrop {
            get { return State == ConfigState.Drop; }
        }

        /// <summary>
        /// PWD and UID values are stored untouched, without TrimExpress, so credentials keep any
        /// characters the trimming would remove. A non-empty value also discards the child
        /// elements, so a property holds either a value or children, never both.
        /// </summary>
        internal void SetValue(string value) {
            if (string.Compare(m_key, "PWD", true) == 0
                || string.Compare(m_key, "UID", true) == 0) {
                m_value = value;
            }
            else {
                m_value = ConfigHelper.TrimExpress(value);
            }

            // An empty or null value keeps the existing children. In that case HasElements still
            // wins in the Value getter.
            if (!String.IsNullOrEmpty(value)) {
                m_elements = null;
            }
        }
        /// <summary>
        /// Gets and sets the Key of the ConfigProperty.
        /// </summary>
        public String Key {
            get { return m_key; }
            set {
                // Trim runs before TrimExpress and throws on a null key, so Key must never be
                // assigned null.
                value = value.Trim();
                m_key = ConfigHelper.TrimExpress(value);
            }
        }

        /// <summary>
        /// Gets and sets the generic Value of the ConfigProperty.
        /// </summary>
        public String Value {
            // A property with children has no stored text. Its value is recomputed from Elements
            // every time it is read, so the text it returns reflects the current children.
            get {
                if (HasElements) {
                    return ConfigHelper.ToPropertyString(Elements);
                }

                return m_value;
            }
            set {
                // A complex string is parsed into children and replaces the current ones. If the
                // result is a single leaf, that leaf becomes the only child. If it is empty, the
                // element list is left empty, but m_value is not cleared.
                if (ConfigHelper.IsComplex(value)) {
                    // Elements is used here rather than m_elements so that the list is created
                    // before the Add further down. Without it, m_elements could be null at that
                    // point.
                    Elements.Clear();
                    ConfigProperty property = ConfigHelper.PropertyFromString(value);
                    if (property != null && !property.IsEmpty) {
                        if (property.HasElements) {
                            // The parsed list is adopted by reference and not copied.
                            m_elements = property.Elements;
                        }
                        else {
                            m_elements.Add(property);
                        }
                    }
                }
                else {
                    SetValue(value);
                }
            }
        }

        /// <summary>
        /// The number of Elements.
        /// </summary>
        public int Count {
            get {
                if (HasElements) {
                    return m_elements.Count;
                }

                return 0;
            }
        }
        /// <summary>
        /// Does this ConfigProperty have elements?
        /// </summary>
        public bool HasElements {
            get {
                // A list that exists but is empty counts as having no elements. The Elements
                // getter creates an empty list on demand, so this check does not depend on whether
                // Elements has been read.
                return m_elements != null && m_elements.Count > 0;
            }
        }
        /// <summary>
        /// Is this an empty ConfigProperty?
        /// </summary>
        public bool IsEmpty {
            get {
                // A property that has a value but an empty key and no children still counts as
                // empty.
                return (!HasElements && String.IsNullOrEmpty(m_key));
            }
        }
        /// <summary>
        /// Get the comma delimited list of the keys of all Elements.
        /// </summary>
        /// <returns></returns>
        public string GetKeys() {

            if (HasElements) {
                int i = 0;
                StringBuilder properties = new StringBuilder();
                foreach (ConfigProperty configprop in Elements) {
                    if (i++ > 0) {
                        properties.Append(',');
                    }
                    properties.Append(configprop.Key);
                }
                return properties.ToString();
            }

            return String.Empty;
        }

        #endregion //Properties

        #region Get Collection

        /// <summary>
        /// Get the ConfigProperty of the first matching key.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <returns></returns>
        public ConfigProperty Get(String key) {
            return Get(key, 0);
        }
        /// <summary>
        /// Get the ConfigProperty of the first matching key.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <returns></returns>
        public ConfigProperty Get(String key, int startIndex) {

            if (HasElements) {
                // A key that ConfigHelper treats as multi-choice causes this method to return a
                // new wrapper property holding every match, not one element. That wrapper is never
                // null, even when nothing matches.
                if (ConfigHelper.IsMultiChoiceKey(key)) {
                    return GetMultiple(key, startIndex);
                }

                ConfigProperty property = null;
                // startIndex is not range-checked. A negative value throws when the list is
                // indexed, and a value past the end simply finds nothing.
                for (int i = startIndex; i < Elements.Count; i++) {
                    property = Elements[i];
                    if (property.Equals(key)) {
                        return property;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Get the Elements grand-child that matches the key and subKey.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <param name="subKey">The elements secondary key to look for.</param>
        /// <returns></returns>
        public ConfigProperty Get(String key, String subKey) {
            return Get(key, subKey, 0);
        }
        /// <summary>
        /// Get the Elements grand-child that matches the key and subKey.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <param name="subKey">The elements secondary key to look for.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <returns></returns>
        public ConfigProperty Get(String key, String subKey, int startIndex) {

            if (HasElements) {
                ConfigProperty property = null;
                for (int i = startIndex; i < Elements.Count; i++) {
                    property = Elements[i];
                    if (property.Equals(key) && property.Contains(subKey)) {
                        return property;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Try to get a ConfigProperty by key name.
        /// </summary>
        /// <param name="keyName">The key name of the property to get.</param>
        /// <param name="prop">The ConfigProperty object, null if property does not exist.</param>
        /// <returns>Returns true if key name is found; otherwise false.</returns>
        public bool TryGetProperty(string keyName, out ConfigProperty prop) {
            prop = Get(keyName);
            return (prop != null);
        }

        /// <summary>
        /// Get the existing ConfigProperty.
        /// </summary>
        /// <param name="property">The property to look for.</param>
        /// <returns></returns>
        public ConfigProperty Get(ConfigProperty property) {
            return Get(property, 0);
        }
        /// <summary>
        /// Get the existing ConfigProperty.
        /// </summary>
        /// <param name="property">The property to look for.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <returns></returns>
        public ConfigProperty Get(ConfigProperty property, int startIndex) {

            if (HasElements) {
                ConfigProperty find = null;
                for (int i = startIndex; i < Elements.Count; i++) {
                    find = Elements[i];
                    if (find.Equals(property)) {
                        return find;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Get the existing child ConfigProperty.
        /// </summary>
        /// <param name="key">The property key to look for.</param>
        /// <param name="propertyMatch">The child property to look for.</param>
        /// <returns></returns>
        public ConfigProperty Get(String key, ConfigProperty propertyMatch) {
            return Get(key, propertyMatch, 0);
        }
        /// <summary>
        /// Get the existing child ConfigProperty.
        /// </summary>
        /// <param name="key">The property key to look for.</param>
        /// <param name="propertyMatch">The child property to look for.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <returns></returns>
        public ConfigProperty Get(String key, ConfigProperty propertyMatch, int startIndex) {

            if (HasElements) {
                ConfigProperty property = null;
                for (int i = startIndex; i < Elements.Count; i++) {
                    property = Elements[i];
                    if (property.Equals(key) && property.Contains(propertyMatch)) {
                        return property;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Get the collection of matching of ConfigProperties.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <returns></returns>
        public ConfigProperty GetAll(String key) {
            return GetAll(key, 0);
        }
        /// <summary>
        /// Get the collection of matching of ConfigProperties.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <returns></returns>
        public ConfigProperty GetAll(string key, int startIndex) {
            // The result is a keyless wrapper that shares references to the matching children with
            // this property, so editing them edits this tree. When there are no matches, the
            // wrapper is empty rather than null.
            ConfigProperty properties = new ConfigProperty();

            if (HasElements) {

                if (ConfigHelper.IsMultiChoiceKey(key)) {
                    return GetMultiple(key, startIndex);
                }

                for (int i = startIndex; i < Elements.Count; i++) {
                    ConfigProperty property = Elements[i];
                    if (property.Equals(key)) {
                        properties.Elements.Add(property);
                    }
                }
            }

            return properties;
        }

        /// <summary>
        /// Get the collection of matching of sub-properties.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <param name="subKey">The subkey to look for.</param>
        /// <returns></returns>
        public ConfigProperty GetAll(String key, String subKey) {
            ConfigProperty properties = new ConfigProperty();

            if (HasElements) {
                for (int i = 0; i < Elements.Count; i++) {
                    ConfigProperty property = Elements[i];
                    if (property.Equals(key) && property.Contains(subKey)) {
                        properties.Elements.Add(property);
                    }
                }
            }

            return properties;
        }

        /// <summary>
        /// Get the collection of matching of properties with all children properties.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <param name="propMatch">The child ConfigProperty to match on.</param>
        /// <returns></returns>
        public ConfigProperty GetAll(String key, ConfigProperty propMatch) {
            ConfigProperty properties = new ConfigProperty();

            if (HasElements) {
                for (int i = 0; i < Elements.Count; i++) {
                    ConfigProperty property = Elements[i];
                    if (property.Equals(key) && property.Contains(propMatch)) {
                        properties.Elements.Add(property);
                    }
                }
            }

            return properties;
        }

        /// <summary>
        /// Get the collection of properties that does not match the key name.
        /// </summary>
        /// <param name="key">The keyName that will be excluded from the collection.</param>
        /// <returns></returns>
        public ConfigProperty GetAllNot(String key) {
            return GetAllNot(key, 0);
        }
        /// <summary>
        /// Get the collection of properties that does not match the key name.
        /// </summary>
        /// <param name="key">The keyName that will be excluded from the collection.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <returns></returns>
        public ConfigProperty GetAllNot(string key, int startIndex) {
            ConfigProperty properties = new ConfigProperty();

            if (HasElements) {

                if (ConfigHelper.IsMultiChoiceKey(key)) {
                    // For a multi-choice key, this returns the elements whose keys are outside the
                    // comma list.
                    return GetMultiple(key, startIndex, false);
                }
                for (int i = startIndex; i < Count; i++) {
                    ConfigProperty property = Elements[i];
                    // This comparison is ordinal and case-sensitive, unlike Get and IndexOf, so
                    // "pwd" is kept when key is "PWD".
                    if (!key.Equals(property.Key)) {
                        // Add skips children whose Key is empty or null, so such children never
                        // appear in the result.
                        properties.Add(property);
                    }
                }
            }

            return properties;
        }

        /// <summary>
        /// Get the collection of properties that is in or not in the list specified..
        /// <param name="multiKeys">A comma delimetered collection of key names to include in the collection.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// </summary>
        /// <returns></returns>
        internal ConfigProperty GetMultiple(String multiKeys, int startIndex) {
            return GetMultiple(multiKeys, startIndex, true);
        }
        /// <summary>
        /// Get the collection of properties that is in or not in the list specified..
        /// <param name="multiKeys">A comma delimetered collection of key names to include in the collection.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <param name="matching">True to include the properties in the collection; false if the properties should be exlcuded.</param>
        /// </summary>
        /// <returns></returns>
        internal ConfigProperty GetMultiple(string multiKeys, int startIndex, bool matching) {
            ConfigProperty properties = new ConfigProperty();

            if (HasElements) {
                bool inList = false;
                // Keys are split on commas without trimming, so "A, B" looks for " B" with a
                // leading space. The matching is case-sensitive.
                String[] keys = multiKeys.Split(',');
                for (int i = startIndex; i < Count; i++) {
                    ConfigProperty property = Elements[i];

                    foreach (String k in keys) {
                        inList = String.Compare(k, property.Key) == 0;
                        if (inList) {
                            break;
                        }
                    }

                    if ((matching && inList) || (!matching && !inList)) {
                        properties.Add(property);
                    }
                }
            }

            return properties;
        }

        #endregion //Get Collection

        #region (actively developing) Element Manipulation

        /// <summary>
        /// Get the number of elements that matches the key name.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <returns></returns>
        public int CountOf(String key) {
            return CountOf(key, 0);
        }
        /// <summary>
        /// Get the number of elements that matches the key name.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <returns></returns>
        public int CountOf(String key, int startIndex) {
            Int32 ret = 0;

            if (HasElements) {
                for (int i = startIndex; i < Elements.Count; i++) {
                    if (Elements[i].Equals(key)) {
                        ret++;
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// Get the first value for the matching key.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <returns></returns>
        public String ValueOf(String key) {
            return ValueOf(key, 0);
        }
        /// <summary>
        /// Get the first value for the matching key.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <returns></returns>
        public string ValueOf(string key, int startIndex) {
            Int32 index = IndexOf(key, startIndex);
            // The index is found first and then the search runs again through Get. For a
            // multi-choice key, Get returns the wrapper of all matches, so the value returned is
            // the combined text of those matches.
            return (index >= 0 ? Get(key, startIndex).Value : String.Empty);
        }

        /// <summary>
        /// Return the index of the first matching element.
        /// </summary>
        /// <param name="compare">The property to look for.</param>
        /// <returns></returns>
        protected int IndexOf(ConfigProperty compare) {
            return IndexOf(compare, 0);
        }
        /// <summary>
        /// Return the index of the first matching element.
        /// </summary>
        /// <param name="compare">The property to look for.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <returns></returns>
        protected int IndexOf(ConfigProperty compare, int startIndex) {

            if (HasElements) {
                List<ConfigProperty> properties = Elements;
                for (int i = startIndex; i < properties.Count; i++) {
                    if (properties[i].Equals(compare)) {
                        return i;
                    }
                }
            }

            return -1;
        }
        /// <summary>
        /// Get the first element that matches the key name.
        /// </summary>
        /// <param name="key">The key name of the element to retrieve.</param>
        /// <returns></returns>
        public ConfigProperty Item(string key) {
            return Get(key);
        }
        /// <summary>
        /// Get the element at the provide index.
        /// </summary>
        /// <param name="index">The ordinal index of the element to retrieve.</param>
        /// <returns></returns>
        public ConfigProperty Item(int index) {
            if (HasElements && index >= 0 && index < Elements.Count) {
                return Elements[index];
            }

            // An index out of range, or a property with no children, throws instead of returning
            // null. This differs from Item(string), which returns null when nothing is found.
            throw new ArgumentOutOfRangeException("index", String.Format("Index:{0} max: {1}", index, Count));
        }

        /// <summary>
        /// Gets the index of the element and indicates whether the element exists.
        /// </summary>
        /// <param name="key">The key name to look for.</param>
        /// <param name="index">The ordinal index of the element.</param>
        /// <returns>Returns true if element exists; otherwise false and index will be -1.</returns>
        public bool TryGetIndexOf(string key, out int index) {
            // Get the index (-1) indicates that index was not found
            return TryGetIndexOf(key, out index, 0);
        }
        /// <summary>
        /// Gets the index of the element and indicates whether the element exists.
        /// </summary>
        /// <param name="key">The key name to look for.</param>
        /// <param name="index">The ordinal index of the element.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <returns>Returns true if element exists; otherwise false and index will be -1.</returns>
        public bool TryGetIndexOf(string key, out int index, int startIndex) {
            // Get the index (-1) indicates that index was not found
            index = IndexOf(key, startIndex);
            // IndexOf(string) never treats a key as multi-choice, so a comma-separated key here is
            // looked up literally as one key.
            return (index >= 0);
        }

        /// <summary>
        /// Return the index of the first matching element.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <returns></returns>
        protected int IndexOf(String key) {
            return IndexOf(key, 0);
        }
        /// <summary>
        /// Return the index of the first matching element.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <returns></returns>
        protected int IndexOf(String key, int startIndex) {

            if (HasElements) {
                List<ConfigProperty> properties = Elements;
                for (int i = startIndex; i < properties.Count; i++) {
                    if (properties[i].Equals(key)) {
                        return i;
                    }
                }
            }

            return -1;
        }
        /// <summary>
        /// Return the index of the first matching sub-element.
        /// </summary>
        /// <param name="key">The ConfigProperty key to look for.</param>
        /// <param name="subKey">The ConfigProperty subkey to look for.</param>
        /// <returns></returns>
        public int IndexOf(String key, String subKey) {
            return IndexOf(key, subKey, 0);
        }
        /// <summary>
        /// Return the index of the first matching sub-element.
        /// </summary>
        /// <param name="key">The ConfigProperty key to look for.</param>
        /// <param name="subKey">The ConfigProperty subkey to look for.</param>
        /// <param name="startIndex">The first element to start matching on.</param>
        /// <returns></returns>
        public int IndexOf(String key, String subKey, int startIndex) {
            if (HasElements) {
                for (int i = startIndex; i < Elements.Count; i++) {
                    ConfigProperty property = Elements[i];
                    if (property.Equals(key) && property.Contains(subKey)) {
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Return the index of the first matching element.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <param name="propertyMatch">The child ConfigProperty to look for.</param>
        /// <returns></returns>
        public int IndexOf(String key, ConfigProperty propertyMatch) {
            return IndexOf(key, propertyMatch, 0);
        }
        /// <summary>
        /// Return the index of the first matching element.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <param name="propertyMatch">The child ConfigProperty to look for.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <returns></returns>
        public int IndexOf(String key, ConfigProperty propertyMatch, int startIndex) {

            if (HasElements) {
                ConfigProperty property = null;
                for (int i = startIndex; i < Elements.Count; i++) {
                    property = Elements[i];
                    if (property.Equals(key) && property.Contains(propertyMatch)) {
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Clears all ConfigProperties and sets value to empty.
        /// </summary>
        public void Clear() {
            // After this runs, both m_elements and m_value are reset, so the property becomes a
            // bare key. Key and State are not touched.
            if (HasElements) {
                m_elements.Clear();
            }

            m_elements = null;
            m_value = String.Empty;
        }

        /// <summary>
        /// Does this ConfigProperty contain the matching key.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <returns>True when the key exist; otherwise false.</returns>
        public bool Contains(String key) {
            return (IndexOf(key) >= 0);
        }
        /// <summary>
        /// Does this ConfigProperty contain the matching key.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <param name="subKey">The child ConfigProperty Key to look for.</param>
        /// <returns>True when the key exist; otherwise false.</returns>
        public bool Contains(String key, String subKey) {
            return (IndexOf(key, subKey) >= 0);
        }
        /// <summary>
        /// Does this ConfigProperty contain the matching ConfigProperty.
        /// </summary>
        /// <param name="prop">The ConfigProperty to look for.</param>
        /// <returns>True when the ConfigProperty exist; otherwise false.</returns>
        public bool Contains(ConfigProperty prop) {
            return (IndexOf(prop) >= 0);
        }
        /// <summary>
        /// Does this ConfigProperty contain the matching key and matching ConfigProperty.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <param name="propMatch">The child ConfigProperty to look for.</param>
        /// <returns>True when the key and ConfigProperty exist; otherwise false.</returns>
        public bool Contains(String key, ConfigProperty propMatch) {
            return (IndexOf(key, propMatch) >= 0);
        }

        /// <summary>
        /// Removes the matching ConfigProperty.
        /// </summary>
        /// <param name="prop">The ConfigProperty to search for.</param>
        public void Remove(ConfigProperty prop) {
            if (HasElements) {
                // Removal uses Equals(object), which calls Compare, so an element is removed when
                // its key and rendered text match, not only when it is the same reference.
                Elements.Remove(prop);
            }
        }

        /// <summary>
        /// Remove the first ConfigProperty that matches a key.
        /// </summary>
        /// <param name="key">The ConfigProperty key to search for.</param>
        public void Remove(string key) {
            Remove(key, 0, true);
        }
        /// <summary>
        /// Remove the first ConfigProperty that does not match a key.
        /// </summary>
        /// <param name="key">The ConfigProperty key to search for.</param>
        public void RemoveNot(string key) {
            Remove(key, 0, false);
        }
        /// <summary>
        /// Remove the first ConfigProperty that matches a key.
        /// </summary>
        /// <param name="key">The ConfigProperty key to search for.</param>
        /// <param name="startIndex">The starting search index.</param>
        public void Remove(string key, int startIndex) {
            Remove(key, startIndex, true);
        }
        /// <summary>
        /// Remove the first ConfigProperty that does not match a key.
        /// </summary>
        /// <param name="key">The ConfigProperty key to search for.</param>
        /// <param name="startIndex">The starting search index.</param>
        public void RemoveNot(string key, int startIndex) {
            Remove(key, startIndex, false);
        }
        internal void Remove(string key, int startIndex, bool matching) {
            if (HasElements) {

                // A multi-choice key removes every element that matches, or every one that does
                // not when matching is false. A plain key removes only the first match, or the
                // first element that does not match when matching is false.
                if (ConfigHelper.IsMultiChoiceKey(key)) {
                    RemoveMultiple(key, startIndex, matching);
                    return;
                }

                int index = matching ? IndexOf(key, startIndex) : -1;
                for (int i = startIndex; !matching && i < Elements.Count; i++) {
                    if (!Elements[i].Equals(key)) {
                        index = i;
                        break;
                    }
                }
                if (index >= 0) {
                    // Remove(T) also goes through Equals, so it deletes the first element that
                    // compares equal to the found one. That may be an earlier element with the
                    // same key and text, not necessarily the one at index.
                    Elements.Remove(Elements[index]);
                }
            }
        }
        /// <summary>
        /// Removes all dropped properties and child properties of this configuration.
        /// </summary>
        public void RemoveDropped() {
            // Dropped items are collected first and removed afterwards, because removing from a
            // List while enumerating it with foreach throws.
            List<ConfigProperty> props = new List<ConfigProperty>();
            if (HasElements) {
                foreach (ConfigProperty prop in Elements) {
                    if (prop.HasElements) {
                        // Children are cleaned before their own Drop state is checked, so a kept
                        // parent ends up with no dropped descendants.
                        prop.RemoveDropped();
                    }

                    if (prop.IsDrop) {
                        props.Add(prop);
                    }
                }

                foreach (ConfigProperty prop in props) {
                    Elements.Remove(prop);
                }
            }
        }

        /// <summary>
        /// Remove the ConfigProperty that matches a key and match ConfigProperty.
        /// </summary>
        /// <param name="key">The ConfigProperty key to search for.</param>
        /// <param name="propMatching">The ConfigProperty to search for.</param>
        public void Remove(String key, ConfigProperty propMatching) {
            if (HasElements) {
                ConfigProperty property = Get(key, propMatching);
                if (property != null) {
                    Elements.Remove(property);
                }
            }
        }
        /// <summary>
        /// Remove all ConfigProperty that matches a key.
        /// </summary>
        /// <param name="key">The ConfigProperty key to search for.</param>
        /// <returns></returns>
        public ConfigProperty RemoveAll(string key) {
            if (HasElements) {
                List<ConfigProperty> found = new List<ConfigProperty>();
                for (int i = 0; i < Elements.Count; i++) {
                    ConfigProperty element = Elements[i];
                    if (element.Equals(key)) {
                        found.Add(element);
                    }
                }

                foreach (ConfigProperty element in found) {
                    Elements.Remove(element);
                }
            }

            // This always returns null.
            return null;
        }

        /// <summary>
        /// Remove the properties that match the key names.
        /// </summary>
        /// <param name="multiKeys">A comma delimetered collection of key names to remove.</param>
        /// <param name="startIndex">The starting search index.</param>
        internal void RemoveMultiple(String multiKeys, int startIndex) {
            RemoveMultiple(multiKeys, startIndex, true);
        }
        /// <summary>
        /// Remove the properties that is in or not in the list specified..
        /// <param name="multiKeys">A comma delimetered collection of key names to exclude from removal.</param>
        /// <param name="startIndex">The starting search index.</param>
        /// <param name="matching">True to remove the properties in the list; false to remove the properties outside of the list.</param>
        /// </summary>
        internal void RemoveMultiple(string multiKeys, int startIndex, bool matching) {

            if (HasElements) {

                List<ConfigProperty> properties = new List<ConfigProperty>();

                bool inList = false;
                String[] keys = multiKeys.Split(',');
                for (int i = startIndex; i < Count; i++) {
                    ConfigProperty property = Elements[i];

                    foreach (string k in keys) {
                        inList = String.Compare(k, property.Key) == 0;
                        if (inList) { break; }
                    }

                    if ((matching && inList) || (!matching && !inList)) {
                        properties.Add(property);
                    }
                }

                foreach (ConfigProperty property in properties) {
                    Elements.Remove(property);
                }
            }
        }

        /// <summary>
        /// Gets the Collection of ConfigProperties assigned to this ConfigProperty.
        /// </summary>
        public List<ConfigProperty> Elements {
            get {
                // Reading Elements creates an empty list when there is none. For this reason code
                // that only needs to test for children uses HasElements, which does not allocate.
                if (m_elements == null) {
                    m_elements = new List<ConfigProperty>();
                }

                return m_elements;
            }
            set {
                m_elements = value;
            }
        }

        /// <summary>
        /// Set the ConfigProperty with the first matching key to the express.
        /// </summary>
        /// <param name="key">The key of the element to change.</param>
        /// <param name="express">The new value for the element.</param>
        public void Set(String key, String express) {
            Set(key, express, 0);
        }
        /// <summary>
        /// Set the ConfigProperty with the first matching key to the express.
        /// </summary>
        /// <param name="key">The key of the element to change.</param>
        /// <param name="express">The new value for the element.</param>
        /// <param name="startIndex">The starting search index.</param>
        public void Set(String key, String express, int startIndex) {

            Int32 index = IndexOf(key, startIndex);
            if (index >= 0) {
                // Value is given the trimmed text. If that text is complex, the element's children
                // are replaced.
                Elements[index].Value = ConfigHelper.TrimExpress(express);
            }
            else {
                // When the key is missing it is appended. Add applies its own trimming rules, and
                // PWD and UID are not treated specially there.
                Add(key, express);
            }
        }

        /// <summary>
        /// Set the ConfigProperty with the first matching key of ConfigProperty.
        /// </summary>
        /// <param name="prop">The element to change.</param>
        public void Set(ConfigProperty prop) {
            // A deep copy is stored, so later edits to prop do not reach the stored element. An
            // existing match is replaced as a whole object.
            ConfigProperty cp = new ConfigProperty(prop);
            Int32 index = IndexOf(cp.Key);
            if (index >= 0) {
                Elements[index] = cp;
            }
            else {
                Add(cp);
            }
        }
        /// <summary>
        /// Set the ConfigProperty with the first matching key to the specified ConfigProperty.
        /// </summary>
        /// <param name="key">The element key to change.</param>
        /// <param name="prop">The new ConfigProperty for the element.</param>
        public void Set(String key, ConfigProperty prop) {
            Set(key, prop, 0);
        }
        /// <summary>
        /// Set the ConfigProperty with the first matching key to the specified ConfigProperty.
        /// </summary>
        /// <param name="key">The element key to change.</param>
        /// <param name="prop">The new ConfigProperty for the element.</param>
        /// <param name="startIndex">The starting search index.</param>
        public void Set(String key, ConfigProperty prop, int startIndex) {

            int index = IndexOf(key, startIndex);
            if (index >= 0) {
                // The element's value is replaced by prop as its single child. prop is stored by
                // reference and not copied.
                Elements[index].Elements.Clear();
                Elements[index].Elements.Add(prop);
            }
            else {
                Add(key, prop);
            }
        }

        /// <summary>
        /// Set the matching key to the express.
        /// </summary>
        /// <param name="key">The key of the element to change.</param>
        /// <param name="express">The new value for the element.</param>
        public void Set(ConfigProperty key, String express) {
            Set(key, express, 0);
        }
        /// <summary>
        /// Set the matching key to the express.
        /// </summary>
        /// <param name="key">The key of the element to change.</param>
        /// <param name="express">The new value for the element.</param>
        /// <param name="startIndex">The starting search index.</param>
        public void Set(ConfigProperty key, String express, int startIndex) {

            Int32 index = IndexOf(key, startIndex);
            if (index >= 0) {
                Elements[index].Value = ConfigHelper.TrimExpress(express);
            }
        }
        /// <summary>
        /// Set the matching key to the specified ConfigProperty.
        /// </summary>
        /// <param name="key">The element key to change.</param>
        /// <param name="prop">The new ConfigProperty for the element.</param>
        public void Set(ConfigProperty key, ConfigProperty prop) {
            Set(key, prop, 0);
        }
        /// <summary>
        /// Set the matching key to the specified ConfigProperty.
        /// </summary>
        /// <param name="key">The element key to change.</param>
        /// <param name="prop">The new ConfigProperty for the element.</param>
        /// <param name="startIndex">The starting search index.</param>
        public void Set(ConfigProperty key, ConfigProperty prop, int startIndex) {

            int index = IndexOf(key, startIndex);
            if (index >= 0) {
                Elements[index].Elements.Clear();
                Elements[index].Elements.Add(prop);
            }
        }

        /// <summary>
        /// Add a new configuration.
        /// </summary>
        /// <param name="key">The element key.</param>
        /// <param name="express">The new value for the element.</param>
        public void Add(string key, string express) {
            Add(key, express, false);
        }
        /// <summary>
        /// Add a new configuration.
        /// </summary>
        /// <param name="key">The element key.</param>
        /// <param name="express">The new value for the element.</param>
        /// <param name="isPasswordOrUid">The password or UID will be add without trimming express.</param>
        public void Add(string key, string express, bool isPasswordOrUid) {
            // The key is set through Key, so it is trimmed and a null key throws. An empty express
            // produces a key-only element.
            ConfigProperty cp = new ConfigProperty() { Key = key };

            if (!String.IsNullOrEmpty(express)) {
                if (isPasswordOrUid) {
                    cp.SetValue(express);
                }
                else {
                    express = ConfigHelper.TrimExpress(express);
                    if (!ConfigHelper.IsComplex(express)) {
                        cp.SetValue(express);
                    }
                    else {
                        cp.Value = ConfigHelper.TrimExpress(express);
                    }
                }
            }

            this.Elements.Add(cp);
        }

        /// <summary>
        /// Add a ConfigProperty to an element.
        /// </summary>
        /// <param name="key">The element key.</param>
        /// <param name="property">The ConfigProperty to add.</param>
        public void Add(String key, ConfigProperty property) {
            key = key.Trim();
            ConfigProperty cp = new ConfigProperty() { Key = key };
            cp.Elements.Add(property);
            this.Elements.Add(cp);
        }

        /// <summary>
        /// Add a ConfigProperty from a configuration express.
        /// </summary>
        /// <param name="express">The configuration express to add.</param>
        public void Add(String express) {
            // When the parsed text holds several properties, each one is added separately instead
            // of being wrapped in one parent. Add(ConfigProperty) drops the ones without a key,
            // and the code here does not check cp for null.
            ConfigProperty cp = ConfigHelper.PropertyFromString(express);

            if (cp.HasElements) {
                foreach (ConfigProperty element in cp.Elements) {
                    Add(element);
                }
            }
            else {
                Add(cp);
            }
        }
        /// <summary>
        /// Add a ConfigProperty.
        /// </summary>
        /// <param name="property">The ConfigProperty to add.</param>
        public void Add(ConfigProperty property) {
            if (property != null && !String.IsNullOrEmpty(property.Key)) {
                this.Elements.Add(property);
            }
        }

        /// <summary>
        /// Add a collection of ConfigProperties from a parent configuration element.
        /// </summary>
        /// <param name="property">The parent ConfigProperty to add.</param>
        public void AddFrom(ConfigProperty property) {
            if (property != null && !String.IsNullOrEmpty(property.Key)) {
                // The children are shared rather than copied, so the same instances then belong to
                // both trees. property's own key only gates the copy and is not added.
                foreach (ConfigProperty element in property.Elements) {
                    if (!String.IsNullOrEmpty(element.Key)) {
                        this.Elements.Add(element);
                    }
                }
            }
        }

        #endregion //(actively developing) Element Manipulation

        #region To String

        /// <summary>
        /// Convert the configuration to a parseable PROPERTIES string.
        /// </summary>
        public override string ToString() {
            return ToPropertyString();
        }
        /// <summary>
        /// Convert the configuration to a parseable PROPERTIES string.
        /// </summary>
        public string ToPropertyString() {
            return ToPropertyString(0, false, false);
        }
        /// <summary>
        /// Convert the configuration to a parseable PROPERTIES string.
        /// </summary>
        public string ToPropertyString(bool punct) {
            return ToPropertyString(0, punct, false);
        }
        /// <summary>
        /// Convert the configuration to a parseable PROPERTIES string.
        /// </summary>
        public string ToPropertyString(bool punct, bool clearPassword) {
            return ToPropertyString(0, punct, clearPassword);
        }

        internal string ToPropertyString(int level, bool punct, bool clearPassword) {
            // level is the depth of the children being written and sets how many tabs they get.
            // The top-level children get one tab.
            level++;

            string value;
            StringBuilder properties = new StringBuilder();

            bool hasKey = !String.IsNullOrEmpty(m_key);

            if (hasKey) {
                if (punct) {
                    properties.Append(DemoPrefix);
                }
                properties.Append(m_key);
                properties.Append('=');
            }

            if (HasElements) {
                if (hasKey) {
                    properties.Append('(');
                }

                int i = 0;
                foreach (ConfigProperty configprop in Elements) {
                    if (punct) {
                        properties.Append(Environment.NewLine);
                        for (int j = 0; j < level; j++) {
                            properties.Append('\t');
                        }
                    }

                    // Without punct, dropped elements are left out entirely, children included.
                    // With punct they are kept and marked with "- ", so the display form shows
                    // drops and the plain form omits them.
                    if (configprop.HasElements && (!configprop.IsDrop || punct)) {
                        properties.Append(configprop.ToPropertyString(level, punct, clearPassword));
                    }
                    else {
                        if (punct) {
                            properties.Append(configprop.DemoPrefix);
                        }

                        if (!configprop.IsDrop || punct) {
                            string leafValue = expandValue(configprop.m_key, configprop.m_value);
                            if (clearPassword && leafValue != null && string.Compare("PWD", configprop.m_key) == 0) {
                                leafValue = new string('*', leafValue.Length);
                            }
                            if (configprop.UseBraces) {
                                // The doubled braces in the format string are escapes, so this
                                // writes key={value}; with literal braces.
                                properties.Append(String.Format("{0}={{{1}}}; ", configprop.m_key, leafValue));
                            }
                            else if (configprop.UseQuotes) {
                                properties.Append(String.Format("{0}=\"{1}\"; ", configprop.m_key, leafValue));
                            }
                            else {
                                properties.Append(String.Format("{0}={1}; ", configprop.m_key, leafValue));
                            }
                        }
                    }
                    i++;
                }

                if (punct) {
                    properties.Append(Environment.NewLine);
                    for (int j = 0; j < level; j++) {
                        properties.Append('\t');
                    }
                }

                if (hasKey) {
                    properties.Append("); ");
                }
            }
            else {

                if (UseBraces) {
                    value = String.Format("{{{0}}}", expandValue());
                }
                else if (UseQuotes) {
                    value = String.Format("\"{0}\"", expandValue());
                }
                else {
                    value = expandValue();
                }
                // Only a key of exactly "PWD" is masked, case-sensitive. Each character becomes
                // '*', so a 6-character password prints as ******. Leaves handled inline above are
                // masked the same way.
                if (clearPassword && string.Compare("PWD", m_key) == 0) {
                    value = new string('*', value.Length);
                }
                properties.Append(value);

                // A keyless property with an empty value writes nothing at all, not a bare "; ".
                if (properties.Length > 0) {
                    properties.Append("; ");
                }
            }

            return properties.ToString();
        }

        /// <summary>
        /// Convert the configuration to a parseable DFQL BNF string.
        /// </summary>
        public string ToBNFString() {
            return ToBNFString(0, false);
        }
        /// <summary>
        /// Convert the configuration to a parseable DFQL BNF string.
        /// </summary>
        public string ToBNFString(Boolean punct) {
            return ToBNFString(0, punct);
        }

        internal string ToBNFString(int level, bool punct) {

            // Only the top-level keyed item and the direct children of the root get SET, ADD or
            // DROP. Deeper levels are written bare and wrapped in parentheses.
            int bnfLevel = 1;
            bool hasKey = !String.IsNullOrEmpty(m_key);

            StringBuilder bnf = new StringBuilder();

            if (hasKey) {
                if (level == bnfLevel) {
                    bnf.Append(BnfPrefix);
                }
                bnf.Append(m_key);
                bnf.Append(' ');
            }

            if (HasElements) {
                level++;

                if (hasKey && level > 1) {
                    bnf.Append('(');
                }
                int i = 0;
                foreach (ConfigProperty property in Elements) {
                    if (i > 0) {
                        bnf.Append(", ");
                    }

                    if (punct) {
                        bnf.Append(Environment.NewLine);
                        for (int j = 0; j < level; j++) {
                            bnf.Append('\t');
                        }
                    }

                    if (property.HasElements) {
                        bnf.Append(property.ToBNFString(level, punct));
                    }
                    else {
                        if (level == bnfLevel) {
                            bnf.Append(property.BnfPrefix);
                        }

                        if (property.IsDrop) {
                            bnf.Append(property.Key);
                        }
                        else {
                            // If the parent is MultiChoice, or the value looks like a multi-choice
                            // list, the value's square brackets are replaced by parentheses. For
                            // example, KEY with value [a,b] is written as KEY (a,b).
                            if (MultiChoice || ConfigHelper.IsMultiChoiceValue(property.m_value)) {
                                //Multiple Choice "KEY (a,b,c)"
                                bnf.Append(String.Format("{0} ({1})", property.m_key, property.m_value.Trim('[', ']')));
                            }
                            else if (!string.IsNullOrEmpty(property.m_value)) {
                                //Single Quote KEY 'value'
                                bnf.Append(string.Format("{0} '{1}'", property.m_key, property.m_value));
                            }
                            else {
                                //Key only "KEY"
                                bnf.Append(string.Format("{0}", property.m_key));
                            }
                        }
                    }

                    i++;
                }

                if (punct) {
                    bnf.Append(Environment.NewLine);
                    for (int j = 0; j < level; j++) {
                        bnf.Append('\t');
                    }
                }

                if (hasKey && level > 1) {
                    bnf.Append(')');
                }

            }
            else {
                bnf.Append(m_value);
            }

            return bnf.ToString();
        }

        private string DemoPrefix {
            get {
                switch (State) {
                    case ConfigState.Drop: {
                            return PrefixDrop;
                        }
                    case ConfigState.Read: {
                            return PrefixRead;
                        }
                    case ConfigState.New: {
                            return PrefixAdd;
                        }
                    default: {
                            return string.Empty;
                        }
                }
            }
        }

        private string BnfPrefix {
            get {
                switch (State) {
                    case ConfigState.Drop: {
                            return BnfPrefixDrop;
                        }
                    case ConfigState.Read: {
                            return BnfPrefixSet;
                        }
                    case ConfigState.New: {
                            return BnfPrefixAdd;
                        }
                    default: {
                            return string.Empty;
                        }
                }
            }
        }

        /// <summary>
        /// Convert the configuration to a parseable XML string.
        /// </summary>
        public string ToXMLString() {
            return ToXMLString(0);
        }

        internal string ToXMLString(int level) {
            level++;

            StringBuilder xml = new StringBuilder();
            // Values are escaped, so an XML reader reads them back unchanged. Keys are written as
            // they are and must be valid XML names for the output to parse.
            xml.Append(String.Format("<{0}>", m_key));
            if (HasElements) {
                long i = 0;
                foreach (ConfigProperty property in Elements) {
                    if (property.HasElements) {
                        xml.Append(property.ToXMLString(level));
                    }
                    else {
                        xml.Append(String.Format("<{0}>{1}</{0}>", property.m_key, System.Security.SecurityElement.Escape(property.m_value)));
                    }
                    i++;
                }
            }
            else {
                xml.Append(System.Security.SecurityElement.Escape(m_value));
            }
            xml.Append(String.Format("</{0}>", m_key));

            level--;
            return xml.ToString();
        }

        /// <summary>
        /// Set a new Key and Value setting.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        internal void AddKeyValue(string key, string value) {
            // The trimmed key is never stored; only the value is applied. The Trim calls throw on
            // a null key or value.
            key = key.Trim();
            value = value.Trim();
            SetValue(value);
        }

        #endregion //To String

        #region Operators

        public static ConfigProperty Empty {
            get {
                return s_empty;
            }
        }

        public static bool operator ==(ConfigProperty i1, ConfigProperty i2) {
            return (Compare(i1, i2) == 0);
        }

        public static bool operator !=(ConfigProperty i1, ConfigProperty i2) {
            return (Compare(i1, i2) != 0);
        }

        public static bool operator <(ConfigProperty i1, ConfigProperty i2) {
            return (Compare(i1, i2) < 0);
        }

        public static bool operator <=(ConfigProperty i1, ConfigProperty i2) {
            return (Compare(i1, i2) <= 0);
        }

        public static bool operator >(ConfigProperty i1, ConfigProperty i2) {
            return (Compare(i1, i2) > 0);
        }

        public static bool operator >=(ConfigProperty i1, ConfigProperty i2) {
            return (Compare(i1, i2) >= 0);
        }

        /// <summary>
        /// Does the object match this configuration.
        /// </summary>
        /// <param name="other">The object to compare.</param>
        /// <returns>True if the object is a configuration property with a matching key and string value; otherwise, false</returns>
        public override bool Equals(object other) {
            // The `is` test already rejects null, so the explicit null check only makes that case
            // plain.
            return (other != null && other is ConfigProperty && (ConfigProperty.Compare(this, other as ConfigProperty) == 0));
        }

        /// <summary>
        /// Does the object match this configuration.
        /// </summary>
        /// <param name="other">The Configuration to compare.</param>
        /// <returns>True if the configuration has a matching key and string value; otherwise, false</returns>
        public bool Equals(ConfigProperty other) {
            return (ConfigProperty.Compare(this, other) == 0);
        }

        public int CompareTo(ConfigProperty other) {
            return ConfigProperty.Compare(this, other);
        }

        /// <summary>
        /// Every instance hashes to the same constant, because equality depends on the mutable key
        /// and rendered text. Hash-based collections still work, but all items fall into one bucket
        /// and lookups become linear.
        /// </summary>
        public override int GetHashCode() {
            return 23;
        }

        public static int Compare(ConfigProperty i1, ConfigProperty i2) {

            int cmp;
            // ReferenceCompare settles the cases where both arguments are the same reference or
            // either one is null. Only when it returns false are both operands used, so Key and
            // ToString are never called on null here.
            if (DataHelper.ReferenceCompare<ConfigProperty>(i1, i2, out cmp)) {
                return cmp;
            }

            // Compare orders by key first, case-sensitive and culture-aware, then by the full
            // property text from ToString, so two properties are equal only when key and rendered
            // value both match. Element lookups do not use this; they go through the private
            // Equals(String), which ignores case and looks only at the key.
            cmp = string.Compare(i1.Key, i2.Key);
            if (cmp == 0) {
                cmp = string.Compare(i1.ToString(), i2.ToString());
            }

            return cmp;
        }

        /// <summary>
        /// This is a private overload, so calls like property.Equals(key) with a string argument
        /// bind here and not to Equals(object). The match is a case-insensitive comparison of the
        /// key alone.
        /// </summary>
        private bool Equals(String key) {
            return (CompareKey(key) == 0);
        }

        /// <summary>
        /// Compare only the names of two ConfigProperties.
        /// </summary>
        /// <param name="key">The name to compare.</param>
        /// <returns>-1,0,1 where negative is Less Than, 0 is very simular, positive is Greater Than</returns>
        public int CompareKey(String key) {
            // The third argument, true, makes the comparison ignore case, so "pwd" matches "PWD".
            // GetAllNot and GetMultiple compare keys case-sensitively, so they are stricter than
            // this.
            return string.Compare(Key, key, true);
        }

        #endregion Operators                
    }
}
