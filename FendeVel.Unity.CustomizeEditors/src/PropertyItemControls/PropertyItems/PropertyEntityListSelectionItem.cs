/*
 * A selection property item over a list of IEntity values, with an index, an edit label and
 * confirmation settings. The four-argument constructor sets the caption "Change Definition". The
 * five-argument constructor replaces that caption and turns confirmation on. IsSelectAnExistEntity
 * raises a notice on every assignment.
 */
using System.Collections.Generic;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyEntityListSelectionItem : PropertyListSelectionItem<IEntity>, 
                                                   IPropertyEntityListSelectionItem
    {
        public PropertyEntityListSelectionItem(string label, string editLabel, int index, IList<IEntity> items)
            : base(label, index, items, typeof(IPropertyEntityListSelectionItem))
        {
            this.EditLabel = editLabel;
            this.ConfirmationCaption = "Change Definition";
        }

        /// <summary>
        /// Runs the shorter constructor first, so the caption given here overwrites "Change
        /// Definition".
        /// </summary>
        public PropertyEntityListSelectionItem(string label,
                                               string editLabel,
                                               int index,
                                               IList<IEntity> items,
                                               string confirmationCaption)
            :this(label, editLabel, index, items)
        {
            this.ConfirmationCaption    = confirmationCaption ;
            this.IsNeedConfirmBeforeApply = true;
        }


        public string EditLabel { get; private set; }

        /// <summary>
        /// A plain auto-property: setting it raises no change notice.
        /// </summary>
        public bool IsDefinitionEmpty { get; set; }

        private bool isSelectAnExistEntity;
        public bool IsSelectAnExistEntity 
        {
            get { 
                return this.isSelectAnExistEntity; 
            }
            set {
                this.isSelectAnExistEntity  = value;
                FirePropertyChanged("IsSelectAnExistEntity");
            }
        }

        /// <summary>
        /// Replaces the items through the base class's InitItems; no index is passed here.
        /// </summary>
        public void UpdateList(IList<IEntity> items)
        {
            InitItems(items);
        }
    }
}
