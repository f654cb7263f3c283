/*
 * Remembers a DataGrid's sort state and can reapply it after the grid's items or view are rebuilt.
 * After every Sorting event it records the default collection view's SortDescriptions and each
 * column's SortDirection. Restore clears the view's descriptions and re-adds the saved ones,
 * refreshes the view, and sets the saved direction on each column.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using System.Linq;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    /// <summary>
    /// Class used to save and restore sort states. 
    /// </summary>
    public class SortSaver
    {
        private DataGrid grid;
        private bool attachedSorting;
        
        private SortDescriptionCollection sortInfo = new SortDescriptionCollection();
        /// <summary>
        /// Keyed by column instance, so Restore affects only columns that are still the same
        /// objects as when the state was saved.
        /// </summary>
        private IDictionary<DataGridColumn, ListSortDirection?> sortDirs = new Dictionary<DataGridColumn, ListSortDirection?>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="grid"></param>
        public SortSaver(DataGrid grid)
        {
            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }

            this.grid = grid;
            this.AttachSorting();
        }

        /// <summary>
        /// Restores the saved sort states.
        /// </summary>
        public void Restore()
        {
            WorkRestore();
        }

        /// <summary>
        /// Add 'Sorting' event listener to save latest sort state once it changes.
        /// </summary>
        private void AttachSorting()
        {
            // Guards against subscribing twice, which would run each save twice.
            if (attachedSorting)
            {
                return;
            }

            grid.Sorting += (s, arg) =>
                {
                    // Sorting is raised before the grid applies the new sort, so the save is
                    // queued on the dispatcher to capture the state after sorting.
                    grid.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            WorkSave();
                        }));
                };

            attachedSorting = true;
        }

        private void WorkRestore()
        {
            var view = CollectionViewSource.GetDefaultView(grid.ItemsSource);
            if (view != null)
            {
                // Clearing first makes the view end with exactly the saved descriptions; with
                // nothing saved yet, it ends up unsorted.
                view.SortDescriptions.Clear();
                sortInfo.ToList().ForEach(it =>
                    {
                        view.SortDescriptions.Add(it);
                    });
                view.Refresh();
            }

            foreach (var col in grid.Columns)
            {
                if (sortDirs.ContainsKey(col))
                {
                    col.SortDirection = sortDirs[col];
                }
            }
        }

        private void WorkSave()
        {
            var view = CollectionViewSource.GetDefaultView(grid.ItemsSource);
            if (view != null)
            {
                sortInfo.Clear();
                view.SortDescriptions.ToList().ForEach(it =>
                    {
                        sortInfo.Add(it);
                    });
            }

            sortDirs.Clear();
            foreach (var col in grid.Columns)
            {
                // Every column is recorded, including unsorted ones with a null direction, so
                // Restore also clears indicators on those.
                sortDirs.Add(col, col.SortDirection);
            }
        }
    }
}
