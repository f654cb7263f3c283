/*
 * A property item with two flags, Defined and Applied. Each raises a notice on every assignment,
 * even when the value is unchanged.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyTokenCombinationRulesItem : PropertyItemBase, IPropertyTokenCombinationRulesItem
    {
        private bool defined;
        public bool Defined 
        {
            get { return this.defined; }
            set 
            {
                this.defined = value;
                FirePropertyChanged("Defined");
            }
        }

        private bool applied;
        public bool Applied 
        {
            get { return this.applied; }
            set 
            {
                this.applied = value;
                FirePropertyChanged("Applied");
            }
        }

        /// <summary>
        /// The setters are used, so Defined and Applied notices are raised during construction.
        /// </summary>
        public PropertyTokenCombinationRulesItem(bool defined, bool applied) : base(typeof(IPropertyTokenCombinationRulesItem))
        {
            this.Defined    = defined;
            this.Applied    = applied;
        }

        /// <summary>
        /// Re-raises both flags after the base's notices, so listeners re-read them without any
        /// value changing.
        /// </summary>
        public override void RefireChanged()
        {
            base.RefireChanged();

            FirePropertyChanged("Defined");
            FirePropertyChanged("Applied");
        }
    }
}
