/*
 * Row model for one category/token pair: it adds a token index to the category from CategoryItemPM
 * and reports a validation message while no token is chosen.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoryTokenView
{
    public class CategoryTokenItemPM : CategoryItemPM
    {
        private int token;

        public int Token
        {
            get { return token; }
            set
            {
                if (token == value)
                {
                    return;
                }
                
                token = value;

                FirePropertyChanged("Token");
            }
        }

        public CategoryTokenItemPM()
        {
            // Goes through the setter, so moving the field from its initial 0 to -1 raises a Token
            // change notification.
            Token = -1;
        }

        public CategoryTokenItemPM(int category, int token)
        {
            Category = category;
            Token = token;
        }

        public override string this[string propertyName]
        {
            get
            {
                // -1 marks an unselected token; every other property falls back to the base
                // validation.
                if (propertyName == "Token" && Token == -1)
                {
                    return "The token cannot be empty.";
                }

                return base[propertyName];
            }
        }
    }
}
