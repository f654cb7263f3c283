/*
 * Lists which repository objects refer to a table and shows that list as a right-side portlet. The
 * constructor builds the list once. For each repository the service holds, it asks a profile
 * engine for the reports kept for the table's database, catalog, schema and name. If nothing is
 * found, a text block is shown in place of the list box. A repository that fails is logged and
 * skipped, so the other repositories still contribute.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Unity.EngineWrapper;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
    /// <summary>
    /// The impact analysis portlet of a table's summary: the repository objects that use the table, which are
    /// the profile reports each open repository keeps of it (as the profile engine lists them).
    /// </summary>
    public class ImpactAnalysisPortletPresenter : IImpactAnalysisPortletPresenter
    {
        /// <summary>
        /// The logger is named after this class's namespace, not after the class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        public ImpactAnalysisPortletPresenter(IEntity entity, IRepositoryService svcRepository)
        {
            Header = "Impact Analysis";
            // An entity that is not an ITable arrives as null and yields an empty list, so the
            // placeholder text is shown.
            Users = FindUsers(entity as ITable, svcRepository);
            var list = new ListBox { ItemsSource = Users, MinHeight = 40, BorderThickness = new Thickness(0) };
            // The view is chosen only here, so Users is not searched again while the portlet
            // lives.
            View = Users.Count > 0 ? (object)list : new TextBlock { Text = "No repository object uses this table.", Margin = new Thickness(4) };
        }

        public object Header { get; private set; }

        public object View { get; private set; }

        public PortletsContainerSide Side
        {
            // Fixed, so the portlet always sits in the right column.
            get { return PortletsContainerSide.Right; }
        }

        /// <summary>Each user as "repository: object address".</summary>
        public IList<string> Users { get; private set; }

        private static IList<string> FindUsers(ITable table, IRepositoryService svcRepository)
        {
            var users = new List<string>();
            // Without a database name there is nothing to query, so an empty list is returned.
            if (table == null || table.Database == null)
                return users;
            // A table with no schema is queried with empty catalog and schema strings.
            string catalog = table.Schema != null ? table.Schema.Catalog : "";
            string schema = table.Schema != null ? table.Schema.Name : "";
            // A single engine is reused for every repository.
            var engine = new ProfileEngine();
            foreach (IRepository repository in svcRepository.Repositories)
            {
                try
                {
                    // A report with url "/r/t1" in repository "Dev" is added as "Dev: /r/t1".
                    // Entries added before a failure stay in the list.
                    foreach (ProfileReportInfo report in engine.ListReports(repository.GetRepositoryInstance(), table.Database.Name, catalog, schema, table.Name))
                        users.Add(repository.Name + ": " + report.url);
                }
                catch (Exception ex)
                {
                    // The exception ends only this repository's listing; the loop moves on to the
                    // next one.
                    log.Error("Listing the profile reports of " + repository.Name, ex);
                }
            }
            return users;
        }
    }
}
