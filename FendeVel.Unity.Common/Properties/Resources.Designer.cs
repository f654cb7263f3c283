using System.Globalization;
using System.Resources;

namespace FendeVel.Unity.Common.Properties
{
    /// <summary>
    /// The shared framework's strings (Resources.resx). Add a string to the .resx and a property here.
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceManager;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("FendeVel.Unity.Common.Properties.Resources", typeof(Resources).Assembly);
                return resourceManager;
            }
        }

        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string AbstractEditorPresenterErrorSavingTitle
        {
            get { return ResourceManager.GetString("AbstractEditorPresenterErrorSavingTitle", resourceCulture); }
        }

        public static string AbstractEditorPresenterRefreshWarningMessage
        {
            get { return ResourceManager.GetString("AbstractEditorPresenterRefreshWarningMessage", resourceCulture); }
        }

        public static string AbstractEditorPresenterRefreshWarningTitle
        {
            get { return ResourceManager.GetString("AbstractEditorPresenterRefreshWarningTitle", resourceCulture); }
        }

        public static string AbstractEditorPresenterSaveChanges
        {
            get { return ResourceManager.GetString("AbstractEditorPresenterSaveChanges", resourceCulture); }
        }

        public static string CommandsClearCachedCredentialsText
        {
            get { return ResourceManager.GetString("CommandsClearCachedCredentialsText", resourceCulture); }
        }

        public static string CommandsClearConnectionText
        {
            get { return ResourceManager.GetString("CommandsClearConnectionText", resourceCulture); }
        }

        public static string CommandsClearConnectionToolTip
        {
            get { return ResourceManager.GetString("CommandsClearConnectionToolTip", resourceCulture); }
        }

        public static string CommandsContextHelpText
        {
            get { return ResourceManager.GetString("CommandsContextHelpText", resourceCulture); }
        }

        public static string CommandsDataHubText
        {
            get { return ResourceManager.GetString("CommandsDataHubText", resourceCulture); }
        }

        public static string CommandsDataHubToolTip
        {
            get { return ResourceManager.GetString("CommandsDataHubToolTip", resourceCulture); }
        }

        public static string CommandsDeleteText
        {
            get { return ResourceManager.GetString("CommandsDeleteText", resourceCulture); }
        }

        public static string CommandsDeleteToolTip
        {
            get { return ResourceManager.GetString("CommandsDeleteToolTip", resourceCulture); }
        }

        public static string CommandsEditItemText
        {
            get { return ResourceManager.GetString("CommandsEditItemText", resourceCulture); }
        }

        public static string CommandsEditItemToolTip
        {
            get { return ResourceManager.GetString("CommandsEditItemToolTip", resourceCulture); }
        }

        public static string CommandsEditTableText
        {
            get { return ResourceManager.GetString("CommandsEditTableText", resourceCulture); }
        }

        public static string CommandsExploreDataText
        {
            get { return ResourceManager.GetString("CommandsExploreDataText", resourceCulture); }
        }

        public static string CommandsExploreDataToolTip
        {
            get { return ResourceManager.GetString("CommandsExploreDataToolTip", resourceCulture); }
        }

        public static string CommandsFilterText
        {
            get { return ResourceManager.GetString("CommandsFilterText", resourceCulture); }
        }

        public static string CommandsFilterToolTip
        {
            get { return ResourceManager.GetString("CommandsFilterToolTip", resourceCulture); }
        }

        public static string CommandsFindInDataText
        {
            get { return ResourceManager.GetString("CommandsFindInDataText", resourceCulture); }
        }

        public static string CommandsFindInDataTooltip
        {
            get { return ResourceManager.GetString("CommandsFindInDataTooltip", resourceCulture); }
        }

        public static string CommandsNewConnection
        {
            get { return ResourceManager.GetString("CommandsNewConnection", resourceCulture); }
        }

        public static string CommandsNewODBCConnectionText
        {
            get { return ResourceManager.GetString("CommandsNewODBCConnectionText", resourceCulture); }
        }

        public static string CommandsNewODBCConnectionToolTip
        {
            get { return ResourceManager.GetString("CommandsNewODBCConnectionToolTip", resourceCulture); }
        }

        public static string CommandsNewProfileText
        {
            get { return ResourceManager.GetString("CommandsNewProfileText", resourceCulture); }
        }

        public static string CommandsNewText
        {
            get { return ResourceManager.GetString("CommandsNewText", resourceCulture); }
        }

        public static string CommandsNewToolTip
        {
            get { return ResourceManager.GetString("CommandsNewToolTip", resourceCulture); }
        }

        public static string CommandsOpenText
        {
            get { return ResourceManager.GetString("CommandsOpenText", resourceCulture); }
        }

        public static string CommandsOpenToolTip
        {
            get { return ResourceManager.GetString("CommandsOpenToolTip", resourceCulture); }
        }

        public static string CommandsPrintText
        {
            get { return ResourceManager.GetString("CommandsPrintText", resourceCulture); }
        }

        public static string CommandsPrintToolTip
        {
            get { return ResourceManager.GetString("CommandsPrintToolTip", resourceCulture); }
        }

        public static string CommandsProfileNewTableToolTip
        {
            get { return ResourceManager.GetString("CommandsProfileNewTableToolTip", resourceCulture); }
        }

        public static string CommandsProfileTableText
        {
            get { return ResourceManager.GetString("CommandsProfileTableText", resourceCulture); }
        }

        public static string CommandsProfileTableToolTip
        {
            get { return ResourceManager.GetString("CommandsProfileTableToolTip", resourceCulture); }
        }

        public static string CommandsQueryTableText
        {
            get { return ResourceManager.GetString("CommandsQueryTableText", resourceCulture); }
        }

        public static string CommandsQueryTableToolTip
        {
            get { return ResourceManager.GetString("CommandsQueryTableToolTip", resourceCulture); }
        }

        public static string CommandsRefreshText
        {
            get { return ResourceManager.GetString("CommandsRefreshText", resourceCulture); }
        }

        public static string CommandsRefreshToolTip
        {
            get { return ResourceManager.GetString("CommandsRefreshToolTip", resourceCulture); }
        }

        public static string CommandsSaveConnectionText
        {
            get { return ResourceManager.GetString("CommandsSaveConnectionText", resourceCulture); }
        }

        public static string CommandsSaveConnectionToolTip
        {
            get { return ResourceManager.GetString("CommandsSaveConnectionToolTip", resourceCulture); }
        }

        public static string ConnNewCustomDsnMenuText
        {
            get { return ResourceManager.GetString("ConnNewCustomDsnMenuText", resourceCulture); }
        }

        public static string ConnNewDomainOdbcDsnMenuText
        {
            get { return ResourceManager.GetString("ConnNewDomainOdbcDsnMenuText", resourceCulture); }
        }

        public static string ConnNewGarretraDsnMenuText
        {
            get { return ResourceManager.GetString("ConnNewGarretraDsnMenuText", resourceCulture); }
        }

        public static string OrderedItemsPickerPresenterCheckAllText
        {
            get { return ResourceManager.GetString("OrderedItemsPickerPresenterCheckAllText", resourceCulture); }
        }

        public static string OrderedItemsPickerPresenterCheckAllToolTip
        {
            get { return ResourceManager.GetString("OrderedItemsPickerPresenterCheckAllToolTip", resourceCulture); }
        }

        public static string OrderedItemsPickerPresenterUncheckAllText
        {
            get { return ResourceManager.GetString("OrderedItemsPickerPresenterUncheckAllText", resourceCulture); }
        }

        public static string OrderedItemsPickerPresenterUncheckAllToolTip
        {
            get { return ResourceManager.GetString("OrderedItemsPickerPresenterUncheckAllToolTip", resourceCulture); }
        }

        public static string VariableNameDialogDuplicateNameText
        {
            get { return ResourceManager.GetString("VariableNameDialogDuplicateNameText", resourceCulture); }
        }

        public static string VariableNameDialogDuplicateNameTitle
        {
            get { return ResourceManager.GetString("VariableNameDialogDuplicateNameTitle", resourceCulture); }
        }

        public static string VariableNameDialogInvalidNameText
        {
            get { return ResourceManager.GetString("VariableNameDialogInvalidNameText", resourceCulture); }
        }

        public static string VariableNameDialogInvalidNameTitle
        {
            get { return ResourceManager.GetString("VariableNameDialogInvalidNameTitle", resourceCulture); }
        }

        public static string RunServiceStateCompletedWithErrors
        {
            get { return ResourceManager.GetString("RunServiceStateCompletedWithErrors", resourceCulture); }
        }

        public static string RunServiceStateAbortedWithErrors
        {
            get { return ResourceManager.GetString("RunServiceStateAbortedWithErrors", resourceCulture); }
        }

        public static string RunServiceStateCompletedSuccessfully
        {
            get { return ResourceManager.GetString("RunServiceStateCompletedSuccessfully", resourceCulture); }
        }

        public static string RunServiceStateQueued
        {
            get { return ResourceManager.GetString("RunServiceStateQueued", resourceCulture); }
        }

        public static string RunServiceStateRunning
        {
            get { return ResourceManager.GetString("RunServiceStateRunning", resourceCulture); }
        }

        public static string RunServiceStateStopped
        {
            get { return ResourceManager.GetString("RunServiceStateStopped", resourceCulture); }
        }

        public static string CommandsEditVariableValueText
        {
            get { return ResourceManager.GetString("CommandsEditVariableValueText", resourceCulture); }
        }

        public static string CommandsEditVariableValueToolTip
        {
            get { return ResourceManager.GetString("CommandsEditVariableValueToolTip", resourceCulture); }
        }

        public static string VariableNameDialogNewVariableTitle
        {
            get { return ResourceManager.GetString("VariableNameDialogNewVariableTitle", resourceCulture); }
        }

        public static string VariableNameDialogNewVariableLabel
        {
            get { return ResourceManager.GetString("VariableNameDialogNewVariableLabel", resourceCulture); }
        }

        public static string CommandsEditVariableToolTipText
        {
            get { return ResourceManager.GetString("CommandsEditVariableToolTipText", resourceCulture); }
        }

        public static string AbstractEditorPresenterLoadTitle
        {
            get { return ResourceManager.GetString("AbstractEditorPresenterLoadTitle", resourceCulture); }
        }

        public static string AbstractEditorPresenterLoadMessage
        {
            get { return ResourceManager.GetString("AbstractEditorPresenterLoadMessage", resourceCulture); }
        }

        public static string AbstractEditorPresenterLoadMessageLoadButton
        {
            get { return ResourceManager.GetString("AbstractEditorPresenterLoadMessageLoadButton", resourceCulture); }
        }

        public static string AbstractEditorPresenterLoadMessageIgnoreButton
        {
            get { return ResourceManager.GetString("AbstractEditorPresenterLoadMessageIgnoreButton", resourceCulture); }
        }

        public static string AbstractEditorPresenterLoadMessageSaveAsButton
        {
            get { return ResourceManager.GetString("AbstractEditorPresenterLoadMessageSaveAsButton", resourceCulture); }
        }
    }
}
