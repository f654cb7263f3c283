/*
 * Holds one editable row of a token/separator grid: a token string, a separator string and a check
 * flag. Each property raises a property-changed notification only when its stored value actually
 * changes. The separator is normalized on assignment against SeparatorMaxLength, which the
 * parameterized constructor sets.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenSeparatorView {
    public class TokenSeparatorGridItemPM : AbstractEditRowItemPM, ICheckableItem {
        #region Method
        public TokenSeparatorGridItemPM() { }

        public TokenSeparatorGridItemPM(int separatorMaxLength)
        {
            SeparatorMaxLength = separatorMaxLength;
        }
        #endregion //methods

        #region Properties

        #region ICheckableItem Members
        private bool isChecked;
        public bool IsChecked {
            get {
                return isChecked;
            }
            set {
                if (isChecked != value) {
                    isChecked = value;
                    this.FirePropertyChanged("IsChecked");
                }
            }
        }
        #endregion

        private string separator;
        public string Separator 
        {
            get
            {
                return this.separator;
            }
            set
            {
                // A null or empty separator is replaced by a single space before the length check.
                string newValue = string.IsNullOrEmpty(value) ? " " : value;
                // The comparison uses the untruncated value, so assigning the stored text again
                // raises no notification.
                if (string.Equals(this.separator, newValue))
                {
                    return;
                }
                // Text longer than SeparatorMaxLength is cut to that length; for example, with a
                // maximum of 2, "abc" is stored as "ab".
                this.separator = newValue.Length > SeparatorMaxLength ? newValue.Substring(0, SeparatorMaxLength) : newValue;
                this.FirePropertyChanged("Separator");
            }
        }

        /// <summary>
        /// Only code in this assembly can change the limit, and a new limit does not retrim a
        /// separator that is already stored.
        /// </summary>
        public int SeparatorMaxLength { get; internal set; }

        private string token;
        public string Token 
        {
            get
            {
                return this.token;
            }
            set
            {
                if (this.token != value)
                {
                    this.token = value;
                    this.FirePropertyChanged("Token");
                }
            }
        }
        #endregion //properties
    }
}
