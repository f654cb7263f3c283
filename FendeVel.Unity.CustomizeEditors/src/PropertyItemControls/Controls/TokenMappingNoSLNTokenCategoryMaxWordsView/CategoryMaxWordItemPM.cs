using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenMappingNoSLNTokenCategoryMaxWordsView
{
    /// <summary>
    /// Presentation model of a TokenMappingCategoryMaxWordsView.
    /// </summary>
    public class CategoryMaxWordItemPM : CategoryItemPM
    {
        #region Properties

        #region MaxWord

        private string maxWord;
        /// <summary>
        /// The maximum number of words; empty or "0" means no limit.
        /// </summary>
        public string MaxWord
        {
            get { return maxWord; }
            set
            {
                // Both empty and "0" are stored as "No Limit". For example, setting "0" and then
                // "" raises only one change.
                if (string.IsNullOrEmpty(value) || value.Equals("0"))
                {
                    value = "No Limit";
                }
                if (maxWord == value)
                {
                    return;
                }
                this.maxWord = value;
                FirePropertyChanged("MaxWord");
            }
        }

        public IList<string> MaxWordList { get; set; }
        #endregion
        #endregion

        #region Method

        /// <summary>
        /// Set the max word to the default one.
        /// </summary>
        public CategoryMaxWordItemPM()
        {
            MaxWordList = new List<string>();
            MaxWordList.Add("No Limit");
            maxWord = MaxWordList[0];
        }

        #endregion
    }
}
