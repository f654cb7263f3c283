using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Utils;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyCaseTypeListSelectionItem : PropertyStringListSelectionItem, IPropertyCaseTypeListSelectionItem
    {
        /// <summary>
        /// The stored index is in screen order, so the base class always holds the converted value.
        /// </summary>
        public PropertyCaseTypeListSelectionItem(
            string label, int index, System.Collections.Generic.IList<string> items)
            : base(label, ConverCaseTypeFromBF(index), items)
        {
        }

        /// <summary>
        /// Converts index from Blue Fusion index to index in list shown on UI
        /// </summary>
        private static int ConverCaseTypeFromBF(int i)
        {
            // Shifts by one with wraparound across four entries: 0 becomes 1, 3 becomes 0.
            return (i + 1) % 4;
        }

        /// <summary>
        /// Converts index to Blue Fusion index from index in list shown on UI
        /// </summary>
        private int ConverCaseTypeToBF(int i)
        {
            // Adding 3 mod 4 undoes the shift above: 1 becomes 0, 0 becomes 3.
            return (i + 3) % 4;
        }

        /// <summary>
        /// Gets index in Blue Fusion
        /// </summary>
        public int SelectedIndexInBF
        {
            get
            {
                return ConverCaseTypeToBF(selectedIndex);
            }
        }
    }
}
