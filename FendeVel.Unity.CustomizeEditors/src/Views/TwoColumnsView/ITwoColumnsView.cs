/*
 * Declares a presenter and view pair for an entries editor that shows its entries both in a data
 * grid and in a tree, plus two delegate types for grid events. The presenter exposes each user
 * action as a VisualCommand, supplies the grid and tree views, adds and returns EntryPM lists, and
 * forwards the change events declared on EntriesPM. The view holds the actual DataGrid and
 * TreeView and tracks the selection in each. It raises selection, double-click, cell-commit and
 * row-delete events for the presenter to handle.
 */
using System;
using System.Windows.Controls;
using System.Collections;
using System.Collections.Generic;

using FendeVel.Utilities;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Visuals;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Resources.Image;

namespace FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView
{
    using TreeView = System.Windows.Controls.TreeView;
    /// <summary>
    /// The result comes back through an out parameter rather than a return value. If several
    /// handlers are subscribed, each one overwrites ret, so the caller sees only the last handler's
    /// value.
    /// </summary>
    public delegate void DGDeleteEventHandler(out bool ret);
    /// <summary>
    /// The signature matches the WPF DataGrid CellEditEnding event, so handlers can set e.Cancel to
    /// keep the cell in edit mode.
    /// </summary>
    public delegate void DGCommitEventHandler(object sender, DataGridCellEditEndingEventArgs e);

    public interface ITwoColumnPresenter : IViewPresenter
    {
        void AddEntries(IList<EntryPM> entities);

        IMap Mapping { set; }

        VisualCommand NewEntry { get;}
        VisualCommand Edit { get;}
        VisualCommand Delete { get;}
        VisualCommand BuildFromTable { get;}
        VisualCommand BuildFromFile { get;}
        VisualCommand BuildFromProfile { get; }
        VisualCommand Paste { get;}
        VisualCommand ImportEntriesFromTable { get;}
        VisualCommand ImportEntriesFromFile { get;}
        VisualCommand ImportEntriesFromScheme { get;}
        VisualCommand ImportEntriesFromReferenceData { get;}
        VisualCommand ImportStandards {get;}
        VisualCommand ExportEntries { get;}
        VisualCommand Print { get;}
        VisualCommand ShowComments { get;}
        VisualCommand Find { get;}
        VisualCommand Group { get;}
        VisualCommand ExpandAll { get;}
        VisualCommand CollapseAll { get;}
        /// <summary>
        /// OpenCluster is the only command here that can also be assigned from outside.
        /// </summary>
        VisualCommand OpenCluster { get; set; }

        object DGSchemeEntriesView { get;}
        object TreeSchemeEntriesView { get;}

        IList<EntryPM> GetEntries();

        event EntriesPM.EntriesCollectionChangedEventHandler EntriesCollectionChanged;
        event EntriesPM.EntriesContentChangedEventHandler EntriesContentChanged;

        bool Save();

    }

    public interface ITwoColumnsView
    {
        object Model { set; }
        object Commands{ set;}
        bool GroupTo { set; }
        bool IsShowFindPane { set; }
        object FindPane { set; }

        DataGrid DGSchemeEntriesView { get; set; }
        TreeView TreeSchemeEntriesView { get; set; }

        /// <summary>
        /// The grid selection is a non-generic IList so it can hold several rows, while the tree
        /// selection is a single object.
        /// </summary>
        IList SelectedItemsOfEntry { get; set; }
        object SelectedItemOfTree { get; set; }

        event SelectionEventHandler SelectionChangedOfGridEntry;
        event SelectionEventHandler SelectionChangedOfTree;
        event EventHandler DoubleClickOnEntryRow;
        event EventHandler DoubleClickOnTreeNode;
        DateTime Lastpop { get; set; }

        event DGCommitEventHandler CellEditEnding;
        event DGDeleteEventHandler RowDeleting;
    }
}
