using System;
using System.Text;
using System.Xml.Serialization;
namespace FendeVel.Platform.General {
    public class FlagState : IEquatable<FlagState> {
        private uint m_state; // Initialized to %0000 0000 0000 0000 0000 0000 0000 0000

        public FlagState() {
        }
        public FlagState(uint flags) { m_state = flags; }


        public uint Value {
            get { return m_state; }
            set { m_state = value; }
        }

        [XmlText()]
        public string State {
            get { return Value.ToString(); }
            set {
                uint stateValue;
                // Text is parsed as the unsigned text the getter writes, so every state reads
                // back. Text that does not parse as a uint leaves the state unchanged.
                if (uint.TryParse(value, out stateValue)) {
                    Value = stateValue;
                }
            }
        }

        /// <summary>Clears all bits of the internal State status value and sets state to %0000 0000 0000 0000 0000 0000 0000 0000.</summary>
        public void Clear() { m_state = 0; }

        /// <summary>Clears the bits of the internal State status value that are set in the flags parameter.</summary>
        /// <param name="flags">This is the combination of bit flags to turn off.</param>
        public void Clear(uint flags) { Set(flags, false); }

        /// <summary>Sets all bits of the internal State status value of %1111 1111 1111 1111 1111 1111 1111 1111.</summary>
        public void SetAll() { Clear(); ToggleAll(); }

        /// <summary>Sets the bits of the internal State status value that are set in the flags parameter.</summary>
        /// <param name="flags">This is the combination of bit flags to set.</param>
        public void Set(uint flags) { Set(flags, true); }

        /// <summary>Sets or clears the bits of the internal State status value that are set in the flags parameter.</summary>
        /// <param name="flags">This is the combination of bit flags to set or clear.</param>
        /// <param name="set">Setting this parameter to true will set the specified flags to the internal State status value. Settting this to to false will clear the specified flags to the internal State status value.</param>
        public void Set(uint flags, bool set) {

            // A zero flags value has its own meaning here. Set(0) resets the state to zero, while
            // Clear(0) does nothing.
            if (flags > 0) {
                if (set) {
                    m_state |= flags; // Turn the needed bits on in the byte
                }
                else {
                    // The complement of flags keeps every other bit. For example, state 0b1011
                    // cleared with 0b0010 gives 0b1001.
                    m_state &= ~flags; // Turn the needed bits off in the byte
                }
            }
            // If no flags specified, setting clears the state.
            else {
                if (set) {
                    m_state = 0;  // Turns all flags off.
                }
            }
        }

        /// <summary>Reverses the bits of the internal state value</summary>
        public void ToggleAll() { m_state = (uint)~m_state; }

        public void Toggle(uint bitsToToggle) {
            uint ExistingOnBits = m_state & bitsToToggle;      // Identify the bits that are currently on.
            m_state &= ~ExistingOnBits;                        // Turn the existing on bits off.
            // This step turns on the requested bits that were off, which together with the
            // previous line XORs the state with bitsToToggle. For example, state 0b0110 toggled
            // with 0b0011 gives 0b0101.
            m_state |= bitsToToggle & ~(bitsToToggle & ExistingOnBits); // Turn the requested off bits on
        }


        /// <summary>Determines whether the bits of the internal State status value are set, where a bit is set when a binary digit is equal to 1 and not set when the digit is equal to 0.</summary>
        /// <param name="flags">This is the combination of bit flags to check.</param>
        /// <returns>Boolean that returns true when the flags = flag, or the flag is an empty zero where state = 0; otherwise false..</returns>
        public bool IsSet(uint flags) { return ((flags > 0) ? (m_state & flags) == flags : m_state == 0); }

        /// <summary>Determines whether any bits of the internal State status value are set, where a bit is set when a binary digit is equal to 1 and not set when the digit is equal to 0.</summary>
        /// <param name="flags">This is the combination of bit flags to check.</param>
        /// <returns>Boolean that returns true when the flags match any flag in the state; otherwise false.</returns>
        public Boolean AreAnySet(uint flags) { return ((m_state & flags) != 0); }

        /// <summary>Determines whether the internal State status value is empty, where empty is a zero state %0000 0000 0000 0000 0000 0000 0000 0000.</summary>
        /// <returns>Boolean that returns true when the state is zero; otherwise false.</returns>
        public bool IsEmpty() { return m_state == 0; }

        public bool Equals(FlagState state) {
            return state != null && Value == state.Value;
        }
        public override int GetHashCode() {
            // Value minus itself is always 0, so every instance hashes alike. Equality compares
            // the mutable Value.
            return (int)(Value - Value);
        }
        public override bool Equals(object obj) {
            bool ret = false;
            if (obj != null) {
                try {
                    // Another FlagState compares by Value. Any other object that Convert can turn
                    // into a uint compares by number, so a FlagState equals a boxed uint or int
                    // with the same value. Conversions that fail or overflow are caught and give false.
                    ret = (obj is FlagState state) ? Equals(state) : (Value == Convert.ToUInt32(obj));
                }
                catch (Exception) {
                }
            }
            return ret;
        }

        /// <summary>Returns the number of On bits in the state value.</summary>
        /// <returns>An Int32 of the number of On bits in the state value.</returns>
        public int Count {
            get {
                int cBitsSet = 0;
                // The loop shifts until no set bits remain, so it runs at most 32 times. For
                // example, 0b1011 gives 3.
                for (uint c = m_state; c > 0; c >>= 1) {
                    if ((c & 1) > 0) {
                        ++cBitsSet;
                    }
                }
                return cBitsSet;
            }
        }

        public override string ToString() {
            return string.Format("{0}", m_state);
        }

        public static implicit operator FlagState(uint flags) {
            return new FlagState(flags);
        }

    }

    public class FlagState<T> : FlagState where T : IConvertible {
        public FlagState() {
        }
        public FlagState(T flags)
            : base(Val(flags)) {
        }
        public FlagState(uint flags)
            : base(flags) {
        }

        public void Clear(T flags) {
            base.Clear(Val(flags));
        }
        public void Toggle(T bitsToToggle) {
            base.Toggle(Val(bitsToToggle));
        }

        public void Set(T flags) {
            base.Set(Val(flags), true);
        }
        public void Set(T flags, bool set) {
            base.Set(Val(flags), set);
        }
        public bool IsSet(T flags) {
            return base.IsSet(Val(flags));
        }
        public bool AreAnySet(T flags) {
            return base.AreAnySet(Val(flags));
        }
        public override string ToString() {

            // Get all of the Flag symbols
            string[] names = Enum.GetNames(typeof(T));
            // This cast only succeeds when the enum's underlying type is uint; any other
            // underlying type throws InvalidCastException. A zero-valued member is listed only
            // when the whole state is zero, because IsSet(0) tests for an empty state.
            uint[] values = (uint[])Enum.GetValues(typeof(T));
            StringBuilder ret = new StringBuilder();
            int count = (names.Length > 32 ? 32 : names.Length);
            for (int i = 0; i < count; i++) {
                if (base.IsSet(values[i])) {
                    if (ret.Length > 0) {
                        ret.Append(",");
                    }
                    ret.Append(names[i]);
                }
            }

            return ret.ToString();
        }


        private static uint Val(T flags) {
            // T must convert to a value from 0 to uint.MaxValue. A negative value or an overflow
            // throws from Convert.
            return Convert.ToUInt32(flags);
        }


        public static implicit operator FlagState<T>(T flags) {
            return new FlagState<T>(flags);
        }
        public static implicit operator FlagState<T>(uint flags) {
            return new FlagState<T>(flags);
        }
    }
}
