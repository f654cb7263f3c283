/*
 * Edits a language scheme group library node through two items. A drop-down selects the n-gram
 * window size, and a check box sets the node's bookends flag. The window size is stored in the
 * list as an offset from GroupLibSchemeLanguage.MIN_WINDOW_SIZE, and each change writes straight
 * back to the node.
 */
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public class GroupLibSchemeLanguagePM : GroupNodePMBase<GroupLibSchemeLanguage>
    {
        #region Declarations

        private IPropertyStringListSelectionItem propertyGramWindowSizeListSelectionItem;

        private PropertyBooleanItem propertyIsIncludeBoundaryItem;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupLibSchemeLanguagePM"/> class.
        /// </summary>
        /// <param name="container"></param>
        public GroupLibSchemeLanguagePM(IUnityContainer container)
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
            base.InitPropertyItems();
            // The list index is the window size minus the minimum. A size of MIN_WINDOW_SIZE + 2
            // becomes index 2, and UpdateWindowSize adds the minimum back.
            int index = (int)(node.GetWindowSize() - GroupLibSchemeLanguage.MIN_WINDOW_SIZE);
            propertyGramWindowSizeListSelectionItem =
                PropertyItemFactory.CreateWindowSizePropertyItem(index,
                    Properties.Resources.DefinitionNodeSchemeLanguageNGramWindowSizeLabel);
            propertyIsIncludeBoundaryItem = new PropertyBooleanItem(Properties.Resources.DefinitionNodeSchemeLanguageUseBoundariesLabel,
                node.GetUseBookendsFlag());

            AddPropertyItemWithHandler(propertyGramWindowSizeListSelectionItem, UpdateWindowSize, "SelectedIndex");
            AddPropertyItemWithHandler(propertyIsIncludeBoundaryItem, UpdateIsIncludeBoundary, "Value");
        }

        private void UpdateWindowSize()
        {
            // Writes on every SelectedIndex change without comparing against the node's current
            // value.
            node.SetWindowSize((uint)propertyGramWindowSizeListSelectionItem.SelectedIndex
                + GroupLibSchemeLanguage.MIN_WINDOW_SIZE);
        }

        private void UpdateIsIncludeBoundary()
        {
            node.SetUseBookendsFlag((bool)propertyIsIncludeBoundaryItem.Value);
        }
        #endregion
    }
}
