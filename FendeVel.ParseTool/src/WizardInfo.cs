/*
 * Mutable state for one report being built. It holds the data source kind, the connection and
 * location strings, the SQL query, the report and repository names, per-field text-file settings
 * and an optional ProfileViewer. The constructor sets every string to empty rather than null,
 * InputType to DataSourceType.DSN, ReportType to 0 and ProfView to null. Callers fill it in
 * through plain setters that do no checking, so any combination of values can be stored.
 */
using System.Collections.Generic;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Contains all the state information about a parse report that
    /// will be used when creating the report.
    /// </summary>
    public class WizardInfo
    {
        private DataSourceType inputType;
        private int reportType;
        private bool hasCatalogs;
        private string dsnName;
        private string catalogName;
        private string schemaName;
        private string tableName;
        private string connectString;
        private string sqlQuery;
        private string reportName;
        private string reposName;
        /// <summary>
        /// The field list is created once in the constructor and has no setter, so it is never
        /// replaced. Callers add or remove entries in place on the shared list.
        /// </summary>
        private List<TextFileFieldInfo> fieldInfo;
        private ProfileViewer profView;

        public WizardInfo()
        {
            inputType = DataSourceType.DSN;
            reportType = 0;
            hasCatalogs = false;
            dsnName = "";
            catalogName = "";
            schemaName = "";
            tableName = "";
            connectString = "";
            sqlQuery = "";
            reportName = "";
            reposName = "";
            fieldInfo = new List<TextFileFieldInfo>();
            // ProfView stays null until a caller assigns one, so readers must check it before use.
            profView = null;
        }

        public DataSourceType InputType
        {
            get { return inputType; }
            set { inputType = value; }
        }

        public int ReportType
        {
            get { return reportType; }
            set { reportType = value; }
        }

        public bool HasCatalogs
        {
            get { return hasCatalogs; }
            set { hasCatalogs = value; }
        }

        public string DSNName
        {
            get { return dsnName; }
            set { dsnName = value; }
        }

        public string CatalogName
        {
            get { return catalogName; }
            set { catalogName = value; }
        }

        public string SchemaName
        {
            get { return schemaName; }
            set { schemaName = value; }
        }

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        public string ConnectString
        {
            get { return connectString; }
            set { connectString = value; }
        }

        public string SQLQuery
        {
            get { return sqlQuery; }
            set { sqlQuery = value; }
        }

        public string ReportName
        {
            get { return reportName; }
            set { reportName = value; }
        }

        public string ReposName
        {
            get { return reposName; }
            set { reposName = value; }
        }

        /// <summary>
        /// The getter returns the live list rather than a copy, so changes made through it are seen
        /// by every holder of this WizardInfo.
        /// </summary>
        public List<TextFileFieldInfo> FieldInfo
        {
            get { return fieldInfo; }
        }

        public ProfileViewer ProfView
        {
            get { return profView; }
            set { profView = value; }
        }
    }


}
