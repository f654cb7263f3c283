using System.ComponentModel;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.Common.Properties ;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DatabaseConnection.Services;
using Resource = FendeVel.Unity.DatabaseConnection.Properties.Resources;

namespace FendeVel.Unity.DatabaseConnection.Models
{
    /// <summary>
    /// The design time/runtime model for the Table Details portlet
    /// </summary>
    public class TableDetailsPortletModel : ITableDetailsPortletModel, INotifyPropertyChanged
    {
        private ITableDetailsPortletService service = null;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="service">The service.</param>
        public TableDetailsPortletModel(ITableDetailsPortletService service)
        {
            // A null service is accepted, and Refresh then only clears the fields.
            this.service = service;
            this.Initialize();

            TableDetailsPortletService ser = this.service as TableDetailsPortletService;
            if (ser != null)
            {
                // RowCount updates only arrive through this concrete service type. Other
                // ITableDetailsPortletService implementations never raise them.
                ser.RowCountCalcFinished += new System.EventHandler(this.svc_RowCountCalcFinished);
            }

            // Read once at construction, so later changes to the setting do not reach an existing
            // model.
            this.ShowRowCount = Settings.Default.IsEnableTableRowCountPreviewChecked;
        }

        private void svc_RowCountCalcFinished(object sender, System.EventArgs e)
        {
            int rows = this.service.RowCount;

            // Negative values are status codes: -1 unknown, -2 calculating. Here -3 falls through
            // and is shown as "-3", unlike in Refresh.
            if (rows == TableDetailsPortletService.TDPS_ERROR_VAL)
                this.RowCount = Resource.TableDetailsPortletModelUnknown;
            else if (rows == TableDetailsPortletService.TDPS_PENDING_VAL)
                this.RowCount = Resource.TableDetailsPortletModelCalculating ;
            else 
                this.RowCount = rows.ToString();

            this.OnPropertyChanged("RowCount");

        }

        #region ITableDetailsPortletModel Members

        /// <summary>
        /// Gets the column count string.
        /// </summary>
        /// <value>The column count string.</value>
        public string ColumnCount { get; set; }

        /// <summary>
        /// Gets the row count string.
        /// </summary>
        /// <value>The row count string.</value>
        public string RowCount { get; private set; }

        public bool ShowRowCount { get; private set; }

        /// <summary>
        /// Gets the name and date of the last user to modify the table.
        /// </summary>
        /// <value>The last modified.</value>
        public string LastModified { get; private set; }

        /// <summary>
        /// Gets or sets the database connection service.
        /// </summary>
        /// <value>The database connection service.</value>
        public IDatabaseConnectionService DatabaseService { get; set; }

        /// <summary>
        /// Gets or sets the table.
        /// </summary>
        /// <value>The table.</value>
        public ITable Table { get; set; }

        /// <summary>
        /// Refreshes the table details by querying the database.
        /// </summary>
        public void Refresh()
        {
            // Table is read below without a null check, so it must be set before calling.
            if (service == null)
            {
                this.Initialize();
                return;
            }

            IDatabaseConnection db = this.Table.Database;
            string catalog = null;
            bool isDefaultSchema = false;

            
            // A whitespace-only catalog is treated the same as no catalog.
            if ((this.Table.Schema != null) &&
                (this.Table.Schema.Catalog != null) &&
                (this.Table.Schema.Catalog.Trim().Length > 0))
            {
                catalog = this.Table.Schema.Catalog.Trim();
            }

            // True only when there is a catalog and the connection type is neither
            // FASTLOADER_ORACLE nor FEDSERVER.
            isDefaultSchema = (catalog != null) &&
                              (this.Table.Database.DbConnectionDetailColType != DatabaseConnectionDetailTypes.FASTLOADER_ORACLE) &&
                              (this.Table.Database.DbConnectionDetailColType != DatabaseConnectionDetailTypes.FEDSERVER);

            // The count connects with the resolved connect string of the table's connection.
            string connectString = this.DatabaseService.GetResolvedConnectString(db.Name,
                db.DbConnectionDetailColType == DatabaseConnectionDetailTypes.ODBC ? DataSourceTypes.ODBC : DataSourceTypes.DFHUB);
            bool success = service.RefreshTableDetails(connectString, catalog, 
                this.Table.SchemaName, 
                Table.Name, isDefaultSchema);

            if (!success)
            {
                this.Initialize();
                return;
            }

            // Count is never -1, so the Unknown branch cannot be taken. A null Columns throws
            // here.
            int cols = this.Table.Columns.Count;
            if (cols == -1)
                this.ColumnCount = Resource.TableDetailsPortletModelUnknown;
            else
                this.ColumnCount = cols.ToString();


            int rows = this.service.RowCount;

            // Here -3 maps to "not calculated", in addition to the codes handled by the event
            // handler.
            if (rows == TableDetailsPortletService.TDPS_ERROR_VAL)
                this.RowCount = Resource.TableDetailsPortletModelUnknown;
            else if (rows == TableDetailsPortletService.TDPS_PENDING_VAL)
                this.RowCount = Resource.TableDetailsPortletModelCalculating;
            else if (rows == TableDetailsPortletService.TDPS_NOCALC_VAL)
                this.RowCount = Resource.TableDetailsPortletModelNotCalculated;
            else
                this.RowCount = rows.ToString();

        }

        #endregion

        /// <summary>
        /// Clears all displayed values to empty strings without raising PropertyChanged.
        /// </summary>
        private void Initialize()
        {
            this.ColumnCount = "";
            this.RowCount = "";
            this.LastModified = "";
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies the clients that a property value has changed.
        /// </summary>
        /// <param name="name">Name of the property that changed.</param>
        private void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

    }
}
