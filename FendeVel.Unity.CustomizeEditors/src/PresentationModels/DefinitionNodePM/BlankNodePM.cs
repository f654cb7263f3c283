/*
 * Presentation models for definition nodes and groups that carry few or no settings of their own.
 * BlankNodePM and BlankGroupPM add no property items, and BlankGroupPM also runs the node's own
 * GetValid check during validation. GroupExtractionPM supplies the labels and the node's used flag
 * to the used-flag check box that its base class builds, and it asks for a reload on any property
 * change. GroupLibSchemeMatchPM shows one check box tied to the node's sort-token-words flag and
 * writes it back when it changes.
 */
using System.Windows;
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    /// <summary>
    /// Shows a DefNode with no editable properties, because InitPropertyItems adds no items.
    /// </summary>
    public class BlankNodePM : NodePMBase<DefNode>
    {
        public BlankNodePM(IUnityContainer container)
            : base(container)
        {
        }

        protected override void InitPropertyItems()
        {
        }
    }

    public class BlankGroupPM : GroupNodePMBase<Group>
    {
        public BlankGroupPM(IUnityContainer container)
            : base(container)
        {
        }

        protected override void InitPropertyItems()
        {
        }

        public override bool ValidateChanges()
        {
            // Base checks run first, and the node's GetValid check runs only when they pass.
            // ValidationErrorMSG is overwritten only when GetValid fails, so a passing node leaves
            // it untouched.
            bool isValid = base.ValidateChanges();
            if (isValid)
            {
                string error = string.Empty;
                isValid = BFPPNode.GetValid(ref error);
                if (!isValid)
                {
                    ValidationErrorMSG = error;
                }
            }
            return isValid;
        }
    }



    /// <summary>
    /// The used check box comes from GroupWithUsedFlagPMBase.InitPropertyItems, built from
    /// UseTextOnPropView and IsUsedToken. Edits to it reach UpdateIsUsed through UpdateIsUsedBase.
    /// </summary>
    public class GroupExtractionPM : GroupWithUsedFlagPMBase<GroupExtraction>
    {
        public GroupExtractionPM(IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// Overrides without calling base, so every property change raises RequireReload with
        /// forceClear false and does nothing else.
        /// </summary>
        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            FireRequireReloadEvent(false);
        }

        protected override string UseTextOnPropView
        {
            get
            {
                return Properties.Resources.DefinitionNodeGroupExtractionUseExtraction;
            }
        }

        protected override bool IsUsedToken
        {
            get { return node.GetUsed(); }
        }

        protected override string UsedTextInContextMenu
        {
            get { return Properties.Resources.DefinitionNodeGroupExtractionUseExtractionInTitleCase; }
        }

        protected override void UpdateIsUsed()
        {
            // Writes back only when the check box differs from the node, so setting the same value
            // again leaves the node unchanged.
            if (propertyIsUsedItem.Value != node.GetUsed())
            {
                node.SetUsed(propertyIsUsedItem.Value);
            }
        }
    }

    public class GroupLibSchemeMatchPM : GroupNodePMBase<GroupLibSchemeMatch>
    {
        #region Declarations
        private IPropertyBooleanItem propertyIsLookUpItem;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupLibSchemeMatchPM"/> class.
        /// </summary>
        /// <param name="container"></param>
        public GroupLibSchemeMatchPM(IUnityContainer container)
            : base(container)
        {
        }
        #endregion

        #region Overrided Methods
        /// <summary>
        /// Initializes the property items.
        /// </summary>
        protected override void InitPropertyItems()
        {
            // The check box starts from the node's sort-token-words flag. UpdateIsLookUp writes it
            // back on each change of Value.
            propertyIsLookUpItem = new PropertyBooleanItem(Properties.Resources.DefinitionNodeSchemeMatchSortWords, node.GetSortTokenWords());

            AddPropertyItemWithHandler(propertyIsLookUpItem, UpdateIsLookUp, "Value");
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void UpdateIsLookUp()
        {
            if (propertyIsLookUpItem.Value != this.node.GetSortTokenWords())
            {
                this.node.SetSortTokenWords(propertyIsLookUpItem.Value);
            }
        }
        #endregion
    }
}
