/*
 * Drives the properties pane: it binds its view to itself, exposes the detail presenter's view and
 * a note model, and tracks one selected node. Setting Node swaps the node, attaches a validation
 * listener, hands the node to the detail presenter and the note model, and raises notifications
 * for Title and the editable flags. Node update and insert events from the event aggregator are
 * handled on the UI thread and switch the view's properties tab on or off. Dispose ends both
 * subscriptions and disposes the detail presenter.
 */
using System;
using System.Windows.Media;
using System.ComponentModel;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Undo.Changes;

using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Commands.Implementation;
using FendeVel.Unity.CustomizeEditors.Dialogs.Import;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.Views.Explorer;
using FendeVel.Unity.CustomizeEditors.Views.PFDDiagramView;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.CustomizeEditors.Enums;
using FendeVel.Unity.Common.Visuals;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TextView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls;
 
namespace FendeVel.Unity.CustomizeEditors.Views.PropertiesView
{
    public class PropertiesPresenter : IPropertiesPresenter
    {

        #region Private Members (2)

        private IUnityContainer container;
        private IEventAggregator aggregator;
        private IUndoManager mgrUndo;

        private IPropertiesView view;
        private IIconService svcIcon;
        private IMessageBoxService svcMessageBox;
        /// <summary>
        /// Supplied at construction; its view is exposed as DetailView, and it receives every
        /// non-null node assigned through Node.
        /// </summary>
        private INodePropertiesPresenter currentDetailPresenter;

        private string propertyName;
        #endregion Private Members

        #region Public Properties (10)
        /// <summary>
        /// Raises PropertyName on every set, even when the value is unchanged.
        /// </summary>
        public string PropertyName
        {
            get 
            { 
                return propertyName; 
            }
            set 
            { 
                propertyName = value;
                FirePropertyChanged("PropertyName");
            }
        }

        public object DetailView { get; private set; }

        /// <summary>
        /// False when no node is set; otherwise the inverse of the node's IsReadOnly, so a
        /// MockNodePM gives true.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return node != null && !node.IsReadOnly;
            }
        }

        public bool IsEditableForNote
        {
            get
            {
                return IsEditable;
            }
        }
        public TextViewPM NoteModel { get; private set; }

        /// <summary>
        /// Reading this raises IsEditableForNote, so a binding on the error flag also refreshes the
        /// note edit state. It is true only when a node is set and its message is non-empty.
        /// </summary>
        public bool IsHasValidationError
        {
            get
            {
                FirePropertyChanged("IsEditableForNote");
                return node != null && !String.IsNullOrEmpty(node.ValidationErrorMSG);
            }
        }

        /// <summary>
        /// Reading this raises IsHasValidationError, whose getter in turn raises IsEditableForNote,
        /// so one ValidationErrorMSG refresh cascades to both flags. It returns an empty string
        /// when no node is set.
        /// </summary>
        public string ValidationErrorMSG
        {
            get
            {
                FirePropertyChanged("IsHasValidationError");
                if (node != null)
                {
                    return node.ValidationErrorMSG;
                }
                else
                {
                    return String.Empty;
                }
            }
        }
        #endregion

        #region Private fields

        private INodePropertyPM node;
        #endregion
        #region Custructors (1)

        /// <summary>
        /// mgrRegions is handed to the view and not stored; the detail presenter's View is read
        /// once here, so DetailView stays fixed for this presenter's lifetime.
        /// </summary>
        public PropertiesPresenter(IIconService svcIcon,
            IEventAggregator aggregator,
            IMessageBoxService svcMessageBox,
            IUnityContainer container,
            IUndoManager mgrUndo, 
            IRegionManager mgrRegions,


            IPropertiesView view,
            INodePropertiesPresenter detailsPst,
            TextViewPM noteModel
            )

        {
            this.svcIcon = svcIcon;
            this.aggregator = aggregator;
            this.svcMessageBox = svcMessageBox;
            this.container = container;
            this.mgrUndo = mgrUndo;

            this.view = view;
            this.view.RegionManager = mgrRegions;
            this.view.Model = this;
            // The view starts with no selection until Node is assigned.
            this.view.HasNodeSelected = false;


            this.currentDetailPresenter = detailsPst;
            DetailView = currentDetailPresenter.View;
            NoteModel = noteModel;

            // ThreadOption.UIThread makes the aggregator call these handlers on the UI thread, so
            // they can set view properties directly; Dispose removes both subscriptions.
            this.aggregator.GetEvent<PFDNodeUpdateEvent>().Subscribe(OnNodePropertiesUpdated, ThreadOption.UIThread);
            this.aggregator.GetEvent<PFDNodeInsertEvent>().Subscribe(OnNodePropertiesInserted, ThreadOption.UIThread);
        }

        #endregion Custructors
        #region Event handling
        /// <summary>
        /// Re-raises ValidationErrorMSG so bindings re-read it and, through its getter, the two
        /// flags that depend on it.
        /// </summary>
        private void OnValidated()
        {
            FirePropertyChanged("ValidationErrorMSG");
        }
        /// <summary>
        /// Updates to note nodes are ignored. For other nodes, an update of the item named "Note"
        /// clears the properties tab selection, and any other item name selects it.
        /// </summary>
        private void OnNodePropertiesUpdated(PFDNodeUpdateEventArgs args)
        {
            if (!(args.Node is IPFDNote))
            {
                if (args.PropertyItemName == "Note")
                {
                    if (view.IsSelectedPropTab)
                    {
                        view.IsSelectedPropTab = false;
                    }
                }
                else
                {
                    view.IsSelectedPropTab = true;
                }
            }
        }
        /// <summary>
        /// Inserting a non-note node selects the properties tab; null nodes and notes leave the tab
        /// unchanged.
        /// </summary>
        private void OnNodePropertiesInserted(PFDNodeInsertEventArgs args)
        {

            if (args.Node != null)
            {
                if (!(args.Node is IPFDNote))
                {
                    if (!view.IsSelectedPropTab)
                    {
                        view.IsSelectedPropTab = true;
                    }
                }

            }
        }
        #endregion


        #region Public Trigger-Action and Command-Method Handling (7)

        public IUnityContainer Container
        {
            get { return container; }
        }

        public bool CanClose()
        {
            return true;
        }

        public bool IsDetachable
        {
            get { return true; }
        }

        public bool IsAttachable
        {
            get { return true; }
        }

        #endregion Public Trigger-Action and Command-Method Handling
        #region Implementation of IVisualPresenter

        IVisualView IVisualPresenter.View
        {
            get { return view; }
        }

        #endregion

        #region Implementation of IVisualViewCommon

        public ImageSource Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Falls back to a fixed placeholder when no node is selected; the Node setter raises Title
        /// so that bindings re-read it.
        /// </summary>
        public string Title
        {
            get
            {
                string strRet = string.Empty;
                if (node != null)
                {
                    strRet = node.Name;
                }
                else
                {
                    strRet = "(no node selected)";
                }

                return strRet;
            }
        }
        #endregion 
        #region Implementation of INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void FirePropertyChanged(String name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        /// <summary>
        /// Write-only. Every assignment re-runs the wiring below, while null only clears
        /// HasNodeSelected and refreshes the notifications.
        /// </summary>
        public INodePropertyPM Node
        {
            set
            {
                if (node != null)
                {
                    this.node.PropertyChanged -= new QuickPropertyChangeHandler(OnValidated, "ValidationErrorMSG").Handler;
                }
                node = value;

                if (node != null)
                {
                    view.HasNodeSelected = true;
                    // The new node's change events go to a QuickPropertyChangeHandler built with
                    // OnValidated and the name "ValidationErrorMSG".
                    this.node.PropertyChanged += new QuickPropertyChangeHandler(OnValidated, "ValidationErrorMSG").Handler;
                    // Called once right away so the view shows the new node's current message
                    // without waiting for a change event.
                    OnValidated();
 
                    currentDetailPresenter.Node = node;
                    // HasProperties is false only for NotePM nodes.
                    view.HasProperties = !(node is NotePM);

                    // When the new node's Note is null, NoteModel keeps whatever Item it already
                    // had.
                    if (this.node.Note != null)
                    {
                        this.NoteModel.Item = this.node.Note;
                    }
                }
                else
                {
                    view.HasNodeSelected = false;
                }
                // Raised in both branches because all three values depend on node.
                FirePropertyChanged("Title");
                FirePropertyChanged("IsEditable");
                FirePropertyChanged("IsEditableForNote");
            }
        }

        /// <summary>
        /// Only note nodes pass focus to the view; for any other node this does nothing.
        /// </summary>
        public void FocusUI()
        {
            if (this.node is IPFDNote)
            {
                view.FocusUI();
            }
        }

        #region Implementation of IViewPresenter

        object IViewPresenter.View
        {
            get { return view; }
        }
        #endregion


        #region Implementation of IDisposable

        /// <summary>
        /// Disposes the detail presenter passed in at construction and unsubscribes the two
        /// handlers that the constructor added.
        /// </summary>
        public void Dispose()
        {
            this.currentDetailPresenter.Dispose();
            this.aggregator.GetEvent<PFDNodeUpdateEvent>().Unsubscribe(OnNodePropertiesUpdated);
            this.aggregator.GetEvent<PFDNodeInsertEvent>().Unsubscribe(OnNodePropertiesInserted);
        }

        #endregion


    }
}
