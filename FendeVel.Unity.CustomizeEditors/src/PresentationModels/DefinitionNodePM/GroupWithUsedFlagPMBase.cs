using System;
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    /// <summary>
    /// Base for groups with a used flag that can be toggled from the property panel or a context
    /// menu and can request a reload of the view.
    /// </summary>
    public abstract class GroupWithUsedFlagPMBase<T> : GroupNodePMBase<T>, IGroupWithUsedFlagPM, IRequireReloadPM
       where T : Group
    {
        #region Declarations
        protected bool canSetUsedFlag;

        protected IPropertyBooleanItem propertyIsUsedItem;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupWithUsedFlagPMBase"/> class.
        /// </summary>
        /// <param name="container"></param>
        public GroupWithUsedFlagPMBase(IUnityContainer container)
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
            // Abstract members are called here, so subclasses must be able to answer them before
            // their own init finishes.
            propertyIsUsedItem = new PropertyBooleanItem(UseTextOnPropView, IsUsedToken);
            AddPropertyItemWithHandler(propertyIsUsedItem, UpdateIsUsedBase, "Value");
            // Set after the item exists, because the setter writes IsEditable on the item.
            CanSetUsedFlag = true;
        }

        /// <summary>
        /// Updates the is used base.
        /// </summary>
        protected void UpdateIsUsedBase()
        {
            UpdateIsUsed();
        }

        /// <summary>
        /// Fires the require reload event.
        /// </summary>
        protected void FireRequireReloadEvent(bool forceClear)
        {
            // Only raised when someone is subscribed.
            if (RequireReload != null)
            {
                RequireReload(this, new BoolEventArgs(forceClear));
            }
        }
        #endregion

        #region IGroupWithUsedFlagPM Members
        /// <summary>
        /// Occurs when [require reload].
        /// </summary>
        public event EventHandler<BoolEventArgs> RequireReload;

        /// <summary>
        /// Gets a value indicating whether [used flag].
        /// </summary>
        /// <value><c>true</c> if [used flag]; otherwise, <c>false</c>.</value>
        public bool UsedFlag
        {
            get
            {
                // Reports the panel value, which may not yet be written to the node.
                return propertyIsUsedItem.Value;
            }
        }

        /// <summary>
        /// Gets the used text.
        /// </summary>
        /// <value>The used text.</value>
        public string UsedText
        {
            get { return UsedTextInContextMenu; }
        }

        /// <summary>
        /// Sets the used flag.
        /// </summary>
        /// <param name="useFlag">if set to <c>true</c> [use flag].</param>
        public void SetUsedFlag(bool useFlag)
        {
            // Assigns only on a real change, so setting the same value raises no change handler.
            if (propertyIsUsedItem.Value != useFlag)
            {
                propertyIsUsedItem.Value = useFlag;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GroupWithUsedFlagPMBase&lt;T&gt;"/> is editable.
        /// </summary>
        /// <value><c>true</c> if editable; otherwise, <c>false</c>.</value>
        public bool CanSetUsedFlag
        {
            get
            {
                return canSetUsedFlag;
            }
            set
            {
                // Throws if the item has not been created by InitPropertyItems yet.
                canSetUsedFlag = value;
                propertyIsUsedItem.IsEditable = canSetUsedFlag;
            }
        }

        /// <summary>
        /// Gets the not being used MSG.
        /// </summary>
        /// <value>The not being used MSG.</value>
        public virtual string NotBeingUsedMsg
        {
            get { return Properties.Resources.DefinitionEditorTestingResultUnusedGroupResult; }
        }
        #endregion

        #region Abstract Methods
        /// <summary>
        /// Gets the is used MSG.
        /// </summary>
        /// <value>The is used MSG.</value>
        protected abstract string UseTextOnPropView { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is used token.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is used token; otherwise, <c>false</c>.
        /// </value>
        protected abstract bool IsUsedToken { get; }

        /// <summary>
        /// Gets the used text in context menu.
        /// </summary>
        /// <value>The used text in context menu.</value>
        protected abstract string UsedTextInContextMenu { get; }

        /// <summary>
        /// Updates the is used.
        /// </summary>
        protected abstract void UpdateIsUsed();
        #endregion
    }
}
