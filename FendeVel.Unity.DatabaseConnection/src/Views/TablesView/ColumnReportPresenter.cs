/*
 * Builds its own view in code: a DockPanel with the close button docked on top and a tab control
 * filling the rest, starting with the profile tab. The owner assigns the close command, adds
 * further tabs, and passes each selected field to SetSelectedColumn. That method writes the field
 * name and a one-line profile report answer into the profile tab. Answers, error messages
 * included, are cached per table, so later fields of the same table reuse the stored text until
 * Dispose clears it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
    /// <summary>
    /// The field report pane beside a table's field list: a close button (the columns presenter's toggle
    /// command), a profile tab naming the latest profile report of the selected field's table that the
    /// repositories hold, then the tabs the columns presenter adds (the data sample).
    /// </summary>
    public class ColumnReportPresenter : IColumnReportPresenter
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        private readonly IDatabaseConnectionService svcDB;
        private readonly DockPanel view = new DockPanel();
        private readonly Button close = new Button { Content = "Close", HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(2) };
        private readonly TabControl tabs = new TabControl();
        private readonly TextBlock profileText = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(4) };

        /// <summary>The answer for each table already asked about, by table ID.</summary>
        private readonly Dictionary<string, string> reports = new Dictionary<string, string>();
        private VisualCommand closeColumnReport;

        public ColumnReportPresenter(IDatabaseConnectionService svcDB)
        {
            this.svcDB = svcDB;
            DockPanel.SetDock(close, Dock.Top);
            view.Children.Add(close);
            view.Children.Add(tabs);
            tabs.Items.Add(new TabItem { Header = "Profile", Content = profileText });
        }

        public object View
        {
            get { return view; }
        }

        public VisualCommand CloseColumnReport
        {
            get { return closeColumnReport; }
            set
            {
                closeColumnReport = value;
                // Binding the button to the command lets the command's CanExecute enable or
                // disable the button.
                close.Command = value;
            }
        }

        public void AddTabItem(TabItem tab)
        {
            tabs.Items.Add(tab);
        }

        public void SetSelectedColumn(IColumn column)
        {
            // A null field, or a field without a table, leaves the profile text as it was.
            if (column == null || column.Table == null)
                return;
            profileText.Text = "Field " + column.Name + "\n" + GetProfileReport(column.Table);
        }

        private string GetProfileReport(ITable table)
        {
            // Tables without an ID are keyed by name instead.
            string key = table.ID ?? table.Name;
            string text;
            if (reports.TryGetValue(key, out text))
                return text;
            try
            {
                PathURL url;
                text = svcDB.getTableService().GetMostRecentProfileReport(table, out url)
                    ? "Latest profile report of table " + table.Name + ": " + url
                    : "No profile report of table " + table.Name + " is kept in the repositories.";
            }
            catch (Exception ex)
            {
                log.Error("Looking for the profile report of " + table.Name, ex);
                // The error message is cached like a real answer, so this table is not queried
                // again until Dispose.
                text = ex.Message;
            }
            reports[key] = text;
            return text;
        }

        public void Dispose()
        {
            // Removes every tab, the profile tab included, and forgets all cached answers.
            tabs.Items.Clear();
            reports.Clear();
        }
    }
}
