/*
 * Row model for one category/gender pair, adding a gender position to the category row model. A
 * position of -1 means no gender is chosen, and the validation indexer reports it as an error.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoryGenderView
{
    /// <summary>
    /// Presentation model of a GridEditorGenderItemView.
    /// </summary>
    public class CategoryGenderItemPM : CategoryItemPM
    {
        #region Properties

        #region Gender

        /// <summary>
        /// Position in the owner's gender list; -1 marks no selection.
        /// </summary>
        private int gender;

        /// <summary>
        /// The Gender position to a list of abbrev describ
        /// </summary>
        public int Gender
        {
            get { return gender; }
            set
            {
                // Equal writes return early, so no change notification fires.
                if (gender == value)
                {
                    return;
                }
                this.gender = value;
                FirePropertyChanged("Gender");
            }
        }
        #endregion

        #region IndexItem Members

        public override string this[string propertyName]
        {
            get
            {
                // Only Gender is checked here; every other property name, and Gender when valid,
                // falls back to the base check.
                if (propertyName == "Gender")
                {
                    if (Gender == -1)
                    {
                        return "The gender cannot be empty.";
                    }
                }
                return base[propertyName];
            }
        }

        #endregion
        #endregion

        #region Method

        public CategoryGenderItemPM()
        {
            // The field starts at 0, so this write differs and raises a change notification.
            Gender = -1;
        }

        /// <summary>
        /// Intialize with category and gender.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="gender">The gender.</param>
        public CategoryGenderItemPM(int category, int gender)
        {
            Category = category;
            Gender = gender;
        }

        #endregion
    }
}
