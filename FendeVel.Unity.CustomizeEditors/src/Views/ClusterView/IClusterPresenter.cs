/*
 * View presenter contract for a cluster report. It holds a ClusterModel and a file path, and
 * exposes the report items and the current selection. It offers visual commands for editing,
 * showing the source, hiding moved items, resetting standards, saving, printing, finding and
 * moving. It also has import, save and close-check calls and raises selection-changed and row
 * double-click events.
 */
using System;
using System.Collections;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.CustomizeEditors.PresentationModels;

namespace FendeVel.Unity.CustomizeEditors.Views.ClusterView
{
    public interface IClusterPresenter : IViewPresenter
    {
        ClusterModel Model { get; set; }
        string FilePath { get; set; }

        IEnumerable ReportItems { get; }
        IList SelectedItems { get; }

        VisualCommand Edit { get; }

        VisualCommand ShowSource { get; }

        VisualCommand HideMoved { get; }

        VisualCommand ResetStandards { get; }
        
        VisualCommand SaveCluster { get; }

        VisualCommand SaveClusterAs { get; }

        VisualCommand Print { get; }

        VisualCommand Find { get; }

        /// <summary>
        /// Unlike the other commands here, the three move commands are settable as well as
        /// readable.
        /// </summary>
        VisualCommand MoveSelected { get; set; }

        VisualCommand MoveAll { get; set; }
         
        VisualCommand MoveAllExcludeUnique { get; set; }

        bool ImportFromFile(string filePath);

        bool Save();

        event SelectionEventHandler SelectionChanged;

        event EventHandler DoubleClickOnRow;

        bool CanClose();
    }
}
