using System.Configuration;
using System.Diagnostics;

namespace FendeVel.Unity.Common.Properties
{
    /// <summary>Settings of the data connections listing (global filter, row count preview).</summary>
    public sealed partial class Settings
    {
        /// <summary>Table types listed when a connection has no filter of its own.</summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("'TABLE','VIEW','ALIAS','SYNONYM'")]
        public string TableTypeFilter
        {
            get { return (string)this["TableTypeFilter"]; }
            set { this["TableTypeFilter"] = value; }
        }

        /// <summary>Comma-separated table prefixes listed when a connection has no filter of its own.</summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string TablePrefixFilter
        {
            get { return (string)this["TablePrefixFilter"]; }
            set { this["TablePrefixFilter"] = value; }
        }

        /// <summary>Most objects listed under a connection (0 lists all).</summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("500")]
        public int DbDefaultFilterSize
        {
            get { return (int)this["DbDefaultFilterSize"]; }
            set { this["DbDefaultFilterSize"] = value; }
        }

        /// <summary>Set once the database module's own filter settings were copied here.</summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool FilterWasMigrated
        {
            get { return (bool)this["FilterWasMigrated"]; }
            set { this["FilterWasMigrated"] = value; }
        }

        /// <summary>Whether table details count a table's rows.</summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool IsEnableTableRowCountPreviewChecked
        {
            get { return (bool)this["IsEnableTableRowCountPreviewChecked"]; }
            set { this["IsEnableTableRowCountPreviewChecked"] = value; }
        }
    }
}
