/*
 * A property item holding low, medium, high and custom Fuzziness values plus a selected index.
 * SelectedIndex raises a notice on every assignment. CustomValue is announced only through
 * FireCustomValue or RefireChanged, and only when it is not null. The other three values never
 * raise a notice.
 */
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyFuzzinessItem : PropertyItemBase, IPropertyFuzzinessItem
    {
        private int selectedIndex;
        public PropertyFuzzinessItem(int selectFuzziness,
                                     Fuzziness lowFuzziness, 
                                     Fuzziness mediumFuzziness, 
                                     Fuzziness highFuzziness,
                                     Fuzziness customFuzziness)
            : base(typeof(IPropertyFuzzinessItem))
        {
            // Goes through the setter, so a SelectedIndex notice is raised during construction.
            this.SelectedIndex  = selectFuzziness;
            this.LowValue       = lowFuzziness;
            this.MediumValue    = mediumFuzziness;
            this.HighValue      = highFuzziness;
            this.CustomValue    = customFuzziness;
        }

        public int SelectedIndex 
        {
            get
            {
                return this.selectedIndex;
            }
            set
            {
                this.selectedIndex  = value;
                FirePropertyChanged("SelectedIndex");
            }
        }
        public Fuzziness HighValue { get; private set; }
        public Fuzziness MediumValue { get; private set; }
        public Fuzziness LowValue { get; private set; }
        /// <summary>
        /// Settable from outside but raises nothing; call FireCustomValue after replacing or
        /// editing it.
        /// </summary>
        public Fuzziness CustomValue { get; set; }

        public void FireCustomValue()
        {
            if(this.CustomValue != null) 
                FirePropertyChanged("CustomValue");
        }

        /// <summary>
        /// Runs the base first, then re-raises SelectedIndex and, if it is set, CustomValue.
        /// </summary>
        public override void RefireChanged()
        {
            base.RefireChanged();

            FirePropertyChanged("SelectedIndex");
            if (CustomValue != null)
                FirePropertyChanged("CustomValue");
        }

        /// <summary>
        /// Plain flags that raise no notices.
        /// </summary>
        public bool IsExistPhoneticsLib { get; set; }
        
        public bool IsSuggestionCaseSensitive { get; set; }
    }
}
