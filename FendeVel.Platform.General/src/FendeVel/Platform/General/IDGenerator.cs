using System;

namespace FendeVel.Platform.General
{
    /// <summary>Generator for various ID types</summary>
    public class IDGenerator
    {
        /// <summary>Internal user generator</summary>
        private static IDGenerator s_userGen;
        /// <summary>Internal generator </summary>
        private static IDGenerator s_internalGen;

        /// <summary>Construct (init)</summary>
        private void _init()
        {
            // Defaults give IDs in 1000 up to, but never including, Int32.MaxValue.
            Minimum = Current = (int)Values.StartingValue;
            Maximum = (int)Values.EndingValue;
        }

        /// <summary>Construct</summary>
        public IDGenerator()
        {
            _init();
        }

        /// <summary>Construct</summary>
        public IDGenerator(int rangeMin)
        {
            _init();
            // A rangeMin at or above Maximum is ignored and the start stays at 1000.
            if (rangeMin < Maximum)
            {
                Minimum = Current = rangeMin;
            }
        }

        /// <summary>Construct</summary>
        public IDGenerator(int rangeMin, int rangeMax)
        {
            _init();
            // An empty or inverted range is ignored and both defaults stay.
            if (rangeMin < rangeMax)
            {
                Minimum = Current = rangeMin;
                Maximum = rangeMax;
            }
        }

        #region Public enum

        /// <summary>Values shared by collections</summary>
        public enum Values
        {
            /// <summary>InvalidValue value may be used by any collectibles</summary>
            InvalidValue = -1,
            /// <summary>Minimum value for an user item</summary>
            UserMinimum = 1000, // do not change
            /// <summary>Maximum value for a user item</summary>
            UserMaximum = Int32.MaxValue, // do not change
            /// <summary>Minimum value for an internal item</summary>
            InternalMinimum = -536870911, // do no change
            /// <summary>Internal item maximum value</summary>
            InternalMaximum = -1, // do not change
            /// <summary>Default starting index (will shrink minimum)</summary>
            StartingValue = 1000,
            /// <summary>Maximum index value (may be modified)</summary>
            EndingValue = Int32.MaxValue
        }
        #endregion

        #region Public Properties

        /// <summary>Get current value</summary>
        public int Current { get; private set; }

        /// <summary>Get/set minimum</summary>
        public int Minimum { get; set; }

        /// <summary>Get/set maximum value</summary>
        public int Maximum { get; set; }

        /// <summary>Get the next id</summary>
        public int NextID
        {
            get
            {
                // Current is incremented before it is returned, so the first ID is Minimum + 1.
                // For example, UserGen first returns 1001.
                IncrementValue();
                return Current;
            }
        }
        #endregion

        #region public operations

        /// <summary>Reset the generator</summary>
        public void Reset()
        {
            Current = Minimum;
        }

        /// <summary>Set the id</summary>
        public void SetCurrent(int value)
        {
            // Values at or above Maximum are ignored, and values below Minimum are raised to
            // Minimum.
            if (value < Maximum)
            {
                if (value < Minimum)
                {
                    value = Minimum;
                }
                Current = value;
            }
        }
        #endregion

        #region Private helper

        /// <summary>Private helper function to increment current</summary>
        private void IncrementValue()
        {
            Current++;
            // Maximum is never issued. For range (1000, 1003) NextID gives 1001, 1002, 1000, 1001.
            // For InternalGen this means -1, the invalid value, is never handed out.
            if (Current >= Maximum)
            {
                Current = Minimum;
            }
        }

        /// <summary>Check if id is invalid</summary>
        public static bool IsInvalid(int id) { return (id == (int)Values.InvalidValue); }
        #endregion

        #region Static properties

        /// <summary>Generator will not reissue values from another (for temporary items)</summary>
        public static IDGenerator UserGen { get { return s_userGen ?? (s_userGen = new IDGenerator((int)Values.UserMinimum, (int)Values.UserMaximum)); } }

        /// <summary>
        /// Generator for items that will issue from a different generator
        /// </summary>
        public static IDGenerator InternalGen { get { return s_internalGen ?? (s_internalGen = new IDGenerator((int)Values.InternalMinimum, (int)Values.InternalMaximum)); } }

        #endregion
    }
}
