namespace FendeVel.ParseTool
{
    /// <summary>
    /// Page moves that the parse wizard's pages return from OnWizardNext and OnWizardBack: the number
    /// of pages WizardMainForm moves (0 stays on the page).
    /// </summary>
    public static class WizardForm
    {
        public enum FailedPageAction
        {
            FORCE_NO_CHANGE = 0
        }

        public enum PreviousPage
        {
            /// <summary>The first page: there is nothing before it.</summary>
            MAIN_PAGE = 0,
            /// <summary>From the SQL query page back to the input type page.</summary>
            CSV_FILENAME_PAGE = 2
        }

        public enum NextPage
        {
            /// <summary>From the definition page on to the input type page.</summary>
            DATA_OPTIONS_PAGE = 1,
            /// <summary>From the SQL query page on to the input field page.</summary>
            OUTPUT_FILENAME_PAGE = 6
        }
    }

    /// <summary>
    /// Page moves of the data set query and profile report pages (see WizardForm).
    /// </summary>
    public enum PageTypes
    {
        ERROR = 0,
        /// <summary>From the profile report page on to the input field page.</summary>
        PROFILEREPORT = 1,
        NEW_OUTPUT = 2,
        DATA_CONNECTION = 6,
        /// <summary>From the profile report page back to the input type page.</summary>
        STANDARDIZE = 7
    }
}
