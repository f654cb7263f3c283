/*
 * Validating edit rows for a category index and, in the subclass, a likelihood, where -1 in either
 * field means nothing is chosen yet and makes the indexer return an error message.
 */
using FendeVel.Unity.Common.Undo;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    public class CategoryItemPM: AbstractEditRowItemPM
    {
        private int category = -1;
        public int Category
        {
            get { return this.category; }
            set
            {
                // Equal values return early, so no notification fires and the row is not marked
                // changed.
                if (this.category == value)
                {
                    return;
                }
                this.category = value;
                FirePropertyChanged("Category");
            }
        }

        public CategoryItemPM()
        {
        }

        public override string this[string propertyName]
        {
                get
                {
                    // Only the "Category" name is checked; any other property reports no error
                    // here.
                    if (propertyName == "Category" && this.Category == -1)
                    {
                        return "The category cannot be empty.";
                    }

                    return string.Empty;
                }
        }
    }

    public class CategoryLikeliHoodItemPM : CategoryItemPM
    {
        private int likelihood = -1;
        public int Likelihood
        {
            get { return this.likelihood; }
            set
            {
                if (this.likelihood == value)
                {
                    return;
                }
                this.likelihood = value;
                FirePropertyChanged("Likelihood");
            }
        }

        public CategoryLikeliHoodItemPM()
        {
        }

        public override string this[string propertyName]
        {
            get
            {
                // Likelihood is checked here and every other name goes to the base indexer, so the
                // Category check still applies to this subclass.
                if (propertyName == "Likelihood" && this.Likelihood == -1)
                {
                    return "The likelihood cannot be empty.";
                }

                return base[propertyName];
            }
        }
    }
}
