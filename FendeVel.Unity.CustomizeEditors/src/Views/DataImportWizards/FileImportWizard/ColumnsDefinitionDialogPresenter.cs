/*
 * Backs a dialog where the user builds a list of named, fixed-width file columns. The view binds
 * to this presenter, which keeps the columns in one observable collection and exposes Add and
 * Remove commands. Add creates a uniquely named column and selects it. Remove deletes the selected
 * column and selects a neighbour. The Remove command's enabled state follows the column count and
 * the selection, and is recomputed after every change to either. OK is refused when the widths
 * cannot be summed into a positive int.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Logging;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using System.Windows;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class ColumnsDefinitionDialogPresenter : AbstractDialogPresenter
    {
        /// <summary>
        /// The collection instance is created once in the constructor and only refilled after that,
        /// so the view keeps observing the same object.
        /// </summary>
        private ObservableCollection<FileColumnInfo> columns;
        private IMessageBoxService svcMsg;

        public IList<FileColumnInfo> Columns
        {
            get
            {
                return columns;
            }
            // No property change is raised for Columns, so the setter clears and refills the
            // existing collection and lets its own change events update the view. A null value
            // leaves it empty.
            set
            {
                columns.Clear();
                if (value != null)
                {
                    foreach (FileColumnInfo item in value)
                    {
                        columns.Add(item);
                    }
                }
            }
        }

        FileColumnInfo selectedColumn;
        public FileColumnInfo SelectedColumn
        {
            get
            {
                return selectedColumn;
            }
            // No change notification is raised here. Code that changes the selection raises
            // "SelectedColumn" itself, as ExecuteAdd and ExecuteRemove do.
            set
            {
                selectedColumn = value;
                UpdateRemoveCommand();
            }
        }

        public VisualCommand Add { get; private set; }
        public VisualCommand Remove { get; private set; }

        public ColumnsDefinitionDialogPresenter(IUnityContainer container, IMessageBoxService svcMsg, ColumnsDefinitionsView view)
            : base(container)
        {
            this.svcMsg = svcMsg;
            columns = new ObservableCollection<FileColumnInfo>();

            Add = new VisualCommand(ExecuteAdd, Resources.DataImporterWizardColumnsDefinitionAddCommand);
            Add.IsEnabled = true;

            Remove = new VisualCommand(ExecuteRemove, Resources.DataImporterWizardColumnsDefinitionRemoveCommand);
            Remove.IsEnabled = true;

            base.Content = view;
            base.Title = Resources.DataImporterWizardColumnsDefinitionTitle;
            base.Width = 350;
            base.Height = 300;
            Help.Visibility = Visibility.Collapsed;

            view.DataContext = this;

            // The collection is still empty, so this turns Remove off even though the line above
            // turned it on.
            UpdateRemoveCommand();
        }

        protected override void ExecuteOK()
        {
            // OK is accepted only while the running total stays above zero. A zero or negative
            // width, or a sum that wraps past int.MaxValue into a negative value, stops OK with an
            // error. For example, two widths of 2000000000 wrap to a negative total and are
            // rejected, and a lone column of width 0 is rejected because 0 > 0 fails.
            int width = 0;
            foreach (FileColumnInfo item in Columns)
            {
                if (width + item.Width > 0)
                {
                    width += item.Width;
                }
                else
                {
                    svcMsg.Show("The total width is too long to be parsed", Resources.ErrorMessageDialogTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }
            base.ExecuteOK();
        }

        private void ExecuteAdd()
        {
            FileColumnInfo fileInfo = new FileColumnInfo();
            // Tries names from index 1 upward and keeps the first one not already used. If the
            // names for 1 and 2 exist, the new column gets the name for 3.
            int i = 1;
            string format = Resources.DataImporterWizardColumnsDefinitionColumnName;
            string colName;
            do
            {
                colName = string.Format(format, i++);
            }
            while (Columns.Any(item => item.Name == colName));

            fileInfo.Name = colName;
            // New columns start with a width of 8.
            fileInfo.Width = 8;

            columns.Add(fileInfo);
            SelectedColumn = fileInfo;
            FirePropertyChanged("SelectedColumn");
        }

        private void ExecuteRemove()
        {
            // The position is read before removal so that the item sliding into it can be selected
            // next.
            int index = Columns.IndexOf(SelectedColumn);

            columns.Remove(SelectedColumn);

            // Clamping picks the next item, or the new last one when the removed item was last.
            // Removing index 2 of 3 gives min(1, 2) = 1. When the list becomes empty the result is
            // -1, the selection is left as is, and UpdateRemoveCommand disables Remove.
            index = System.Math.Min(Columns.Count - 1, index);
            if (index >= 0)
            {
                SelectedColumn = Columns[index];
                FirePropertyChanged("SelectedColumn");
            }
            UpdateRemoveCommand();
        }

        private void UpdateRemoveCommand()
        {
            Remove.IsEnabled = columns.Count > 0 && SelectedColumn != null;
        }
    }
}
