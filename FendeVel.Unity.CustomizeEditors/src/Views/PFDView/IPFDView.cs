/*
 * Declares the contract for a node-based view together with the delegate types it and nearby code
 * use for notifications. A consumer configures the view through write-only properties (region
 * manager, model, commands) and reads or changes its selection path, zoom, group expansion and
 * grid settings. The view reports user interaction back through events. Because the interface
 * combines IVisualView, ISelectionProvider and IDisposable, one object serves as the visual, the
 * selection source and a resource its owner must dispose.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.PFDView
{
    using System;
    using System.Configuration;
    using System.Windows;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using Microsoft.Practices.Composite.Regions;
    using DIALib;

    using FendeVel.Framework.Commands;

    using FendeVel.Unity.Common;
    using FendeVel.Unity.Common.Visuals;

    using FendeVel.Unity.CustomizeEditors.PFD;
    using FendeVel.Unity.CustomizeEditors.Resources;
    using FendeVel.Unity.CustomizeEditors.Views.SchemeView;
    using FendeVel.Unity.CustomizeEditors.Commands;
    using FendeVel.Unity.CustomizeEditors.Events;


    /// <summary>
    /// The failure and status delegates carry a text payload. The selection, change and popup
    /// delegates pass the affected object typed only as object, so handlers have to cast it.
    /// </summary>
    public delegate void ValidationSuccessEventHandler();
    public delegate void ValidationFailedEventHandler(string text);
    public delegate void SelectedEventHandler(object o);
    public delegate void ObjectChangedEventHandler(object o);
    public delegate void SetStatusCallback(string text);
    public delegate void PopupMenuOnNodeEventHandler(object o);

    public interface IPFDView : IVisualView, ISelectionProvider, IDisposable
    {

        /// <summary>
        /// These setters have no getters, so a consumer cannot read the injected region manager,
        /// model or commands back through this interface.
        /// </summary>
        IRegionManager RegionManager
        {
            set;
        }

        IPFDModel Model
        {
            set;
        }

        PFDSelectionPath SelectedPath
        {
            get;
            set;
        }

        IDefinitionCommands Commands
        {
            set;
        }

        IList<IVisualCommand> EditFileCommandList
        {
            get;
            set;
        }

        void Refresh();
      
        /// <summary>
        /// Tests a rectangle given by its x and y position and its width and height.
        /// </summary>
        bool IsEmptyArea(double x, double y, double width, double height);
        DIAObjectMapping NodeMapping { get; }
      
        bool IsGroupExpanded { get; set; }

        double ZoomFactor { get; set; }

        /// <summary>
        /// PreviewNodeMove is a plain EventHandler and carries no node, while NodeMoved passes the
        /// moved object to its handlers.
        /// </summary>
        event EventHandler PreviewNodeMove;
        event ObjectChangedEventHandler NodeMoved;
        event EventHandler PFDLoaded;
        /// <summary>
        /// The BoolEventArgs payload tells handlers which way the node's state changed.
        /// </summary>
        event EventHandler<BoolEventArgs> PFDNodeCollapsedOrExpended;
        event PreviewKeyDownEventHandler PFDPreviewKeyDown;
        event EventHandler NodeDoubleClicked;

        #region Grid Setting
        /// <summary>
        /// Each grid setting can be both read and written, unlike the injection setters above.
        /// </summary>
        bool GridVisible { set; get; }
        bool GridSnap { set; get; }
        int GridSize { set; get; }
        string GridStyle { set; get; }
        #endregion Grid Setting
    }


}
