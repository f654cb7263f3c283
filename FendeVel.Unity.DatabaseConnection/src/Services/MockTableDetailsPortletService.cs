/*
 * Answers the table details service with fixed values: twelve columns, 64532 rows, a default
 * DateTime as last change, and a refresh that reports success without touching any database.
 */
using FendeVel.Framework.Logging;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.Common.Properties;
using System.Windows;
using System;

namespace FendeVel.Unity.DatabaseConnection.Services
{
    public class MockTableDetailsPortletService : ITableDetailsPortletService
    {
        #region ITableDetailsPortletService Members

        public int ColumnCount
        {
            get { return 12; }
        }

        public int RowCount
        {
            get { return 64532; }
        }

        public DateTime LastModified
        {
            get { return (new DateTime()); }
        }

        /// <summary>
        /// Ignores every argument, so the values above never change.
        /// </summary>
        public bool RefreshTableDetails(string connectString, string catalogName, string schemaName, string tableName, bool isNeedCatalogName)
        {
            return (true);
        }

        #endregion

    }
}
