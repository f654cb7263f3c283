/*
 * Edits a parse pattern node, whose grammar is read from and written to the node directly by
 * GetLibrary and SetLibrary, unlike in the other pattern editors here. The editor offers only the
 * root category and the optimization parameter. A change of the vault short name raises a reload
 * request instead of going through the normal change handling, and UpdateRootCategory saves the
 * root category on its own.
 */
using FendeVel.Unity.CustomizeEditors.AssistControls;
using FendeVel.Unity.CustomizeEditors.EventAggregationMessages;
using FendeVel.Unity.CustomizeEditors.Utils;
using DotNetBlueFusionPP = FendeVel.BlueFusionPP;
using System;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public class NodePatternParsePM : NodePatternPMBase<DotNetBlueFusionPP.DefNodePatternParse>
    {
        public NodePatternParsePM(IUnityContainer container)
            : base(container)
        {
            // Marks this node as not removable.
            this.CanRemove = false;
        }
        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();
            AddPropertyItemWithHandler(propertyRootCategoryItem, UpdateRootCategory, "SelectedIndex");
            AddSeparator();
            AddPropertyItemWithHandler(propertyOptimizationParamItem, UpdateOptimizationParam, "Value");
            UpdateOPStatus();
        }

        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The optimization status is refreshed on every change, before the vault check can
            // return early.
            UpdateOPStatus();
            // A new vault short name requests a reload and skips the base handler; every other
            // change goes to the base with null event arguments.
            if (e.PropertyName == "SelectedShortName")
            {
                FireRequireReloadEvent(true);
                return;
            }
            base.OnPropertyChanged(sender, null);
        }
        protected override void SetLibrary(string grammarName)
        {
            node.SetGrammar(grammarName);
        }

        protected override string GetLibrary()
        {
            return node.GetGrammar();
        }

        protected override DotNetBlueFusionPP.ParameterParseOptimization GetNodeParameters()
        {
            return node.GetParameters();
        }

        #region AbbrevDescDictionary

        public override DotNetBlueFusionPP.AbbrevDescDictionary GetCategoriesPP()
        {
            return node.AllCategoriesFromGrammar(GetLibrary());
        }
        protected override string GetNodeRootCategory()
        {
            return node.GetRootCategory();
        }
        protected override string GetNodeRootCategoryFromPP()
        {
            return node.GetRootCategory();
        }

        #endregion

        protected override bool IsValidFile
        {
            get
            {
                // The file counts as valid as soon as a vault short name is selected.
                return !string.IsNullOrEmpty(propertyVaultItem.SelectedShortName);
            }
        }

        /// <summary>
        /// Update/save root category
        /// </summary>
        private void UpdateRootCategory()
        {
            // On valid input the selected abbreviation is stored, and nothing is written when
            // GetSelectedAbbrev returns null; on invalid input the root category is cleared, and
            // any failure is logged and shown to the user.
            if (ValidateChanges())
            {
                var abbrevDesc = GetSelectedAbbrev();
                if (abbrevDesc != null)
                {
                    node.SetRootCategory(abbrevDesc.Abbreviation);
                }
            }
            else
            {
                try
                {
                    node.SetRootCategory("");
                }
                catch (Exception e)
                {
                    log.Error(e);
                    svcError.PromptException(Properties.Resources.DefinitionEditorErrorTitle,
                        Properties.Resources.DefinitionEditorErrorMsgFailToUpdateRootCategoryForNodePatternParse, e, System.Windows.MessageBoxButton.OK);
                }
            }
        }
    }
}
