/*
 * Row model for a condition: a token index and a negate flag (IsChecked, for ICheckableItem) on
 * top of the category and likelihood from CategoryLikeliHoodItemPM, with a validation message
 * while no token is chosen.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ConditionsView
{
    public class ConditionInfoItemPM : CategoryLikeliHoodItemPM, ICheckableItem
    {
        private int token;
        private bool isChecked;

        public int Token
        {
            get { return token; }
            set
            {
                token = value;

                FirePropertyChanged("Token");
            }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }

                isChecked = value;

                FirePropertyChanged("IsChecked");
            }
        }

        public ConditionInfoItemPM()
        {
            // Writes the field directly, so -1 ('no token') is set without raising a change
            // notification.
            token = -1;
        }

        public override string this[string propertyName]
        {
            get
            {
                // -1 means unselected; other properties use the base validation.
                if (propertyName == "Token" && Token == -1)
                {
                    return "The token cannot be empty.";
                }

                return base[propertyName];
            }
        }
    }
}
