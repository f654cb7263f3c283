/*
 * Declares what a caller sets on the member picker before showing it (selection mode, label, which
 * groups are listed, help book and file, the OneNotSelectedErrorMessage text) and what it reads
 * back afterwards, plus the OK and Help button commands.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common.Objects.AuthServer;

namespace FendeVel.Unity.Common.Views.AuthServerDialogs
{
    /// <summary>
    /// Dialog that lets the user pick authentication server users and groups.
    /// </summary>
    public interface IDMSelectMembersDialogPresenter : IAbstractDialogPresenter
    {
        SelectionMode SelectionMode { get; set; }
        string OneNotSelectedErrorMessage { get; set; }
        string Label { get; set; }
        bool AreGroupsShown { get; set; }
        bool IsUsersGroupShown { get; set; }
        bool IsPublicGroupShown { get; set; }
        HelpBooks HelpBook { get; set; }
        string HelpFile { get; set; }
        /// <summary>
        /// Holds users and groups alike, as authentication server entities.
        /// </summary>
        IList<IAuthServerEntity> SelectedMembers { get; }
        ButtonCommand OK { get; }
        ButtonCommand Help { get; }
    }
}
