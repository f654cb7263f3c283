using System;
using System.Windows;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Models
{
    /// <summary>
    /// A class to represent the information of a column of a table.
    /// </summary>
    public class TableColumnInfo : ITableColumnInfo
    {
        Point leftConn;
        Point rightConn;

        /// <summary>
        /// Occurs when the left connect point changed.
        /// </summary>
        public event EventHandler LeftConnectChanged;

        /// <summary>
        /// Occurs when the right connect point changed.
        /// </summary>
        public event EventHandler RightConnectChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableColumnInfo"/> class.
        /// </summary>
        public TableColumnInfo()
        {
            // Both constructors leave an instance in the same default state apart from the name.
            ColumnName = "";
            ColumnType = DataType.Char;
            Indexed = false;
            PrimaryKey = false;
            ForeignKey = false;
            // Both points start at the origin, and no event fires until a point is assigned.
            leftConn = new Point(0, 0);
            rightConn = new Point(0, 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableColumnInfo"/> class.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        public TableColumnInfo(string colName)
        {
            ColumnName = colName;
            ColumnType = DataType.Char;
            Indexed = false;
            PrimaryKey = false;
            ForeignKey = false;
            leftConn = new Point(0, 0);
            rightConn = new Point(0, 0);
        }

        /// <summary>
        /// Gets or sets the name of the column.
        /// </summary>
        /// <value>The name of the column.</value>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the type of the column.
        /// </summary>
        /// <value>The type of the column.</value>
        public DataType ColumnType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [indexed].
        /// </summary>
        /// <value><c>true</c> if [indexed]; otherwise, <c>false</c>.</value>
        public bool Indexed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the column is the primary key.
        /// </summary>
        /// <value><c>true</c> if this instance is a primary key; otherwise, <c>false</c>.</value>
        public bool PrimaryKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the column is the foreign key.
        /// </summary>
        /// <value><c>true</c> if this instance is a foreign key; otherwise, <c>false</c>.</value>
        public bool ForeignKey { get; set; }

        /// <summary>
        /// Gets or sets the left connect point.
        /// </summary>
        /// <value>The left connect point.</value>
        public Point LeftConnectPoint
        {
            get { return this.leftConn;} 
            // Raises the event on every assignment, even when the value is unchanged.
            set
            {
                leftConn = value;
                if (LeftConnectChanged != null)
                    LeftConnectChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Gets or sets the right connect point.
        /// </summary>
        /// <value>The right connect point.</value>
        public Point RightConnectPoint
        {
            get { return this.rightConn; }
            set
            {
                rightConn = value;
                if (RightConnectChanged != null)
                    RightConnectChanged(this, EventArgs.Empty);
            }
        }
    }
}
