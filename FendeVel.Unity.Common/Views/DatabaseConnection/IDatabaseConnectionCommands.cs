using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>The commands of the data tree and lists: properties, filter, credentials, tables, profiles and new DSNs.</summary>
    public interface IDatabaseConnectionCommands : IDisposable
    {
        VisualCommand CmdProperties { get; set; }
        VisualCommand CmdFilter { get; set; }
        VisualCommand CmdSaveCredentials { get; set; }
        VisualCommand CmdClearCredentials { get; set; }
        VisualCommand CmdDelete { get; set; }
        VisualCommand CmdOpenTable { get; set; }
        VisualCommand CmdQueryTable { get; set; }
        VisualCommand CmdExplore { get; set; }
        VisualCommand CmdNewProfile { get; set; }
        VisualCommand CmdOpenExistingProfile { get; set; }
        VisualCommand CmdLaunchODBC { get; set; }
        VisualCommand CmdNewCustomDsnConnection { get; set; }
        VisualCommand CmdNewGarretraDsnConnection { get; set; }
        VisualCommand CmdNewDomainOdbcDsnConnection { get; set; }

        /// <summary>Write-only: whether the commands act (their view is the active one).</summary>
        bool IsActive { set; }

        /// <summary>The entities the commands act on; the first is the selected one.</summary>
        List<IEntity> SelectedItems { get; set; }

        void SetRootPM(object rootpm);
    }
}
