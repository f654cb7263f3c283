/*
 * Presentation model base for one definition node. It wraps a typed engine node, builds an
 * editable list of property items and a note item from it, writes item edits back to the node,
 * validates, publishes update events, and runs test input through the node to produce test
 * results. InitialFromBlueFusion must run before the items, Note or Recover are used, because it
 * creates the list and calls the subclass's InitPropertyItems. Item changes funnel into
 * OnBasePropertyChanged, which validates this node and its enclosing groups and then publishes a
 * node-update event unless a Recover pass is running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using FendeVel.BlueFusionPP;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PropertySimpleGrid;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public abstract class NodePMBase<T> : NodePM, INodePM where T : DefNode
    {
        /// <summary>
        /// One logger, named after this namespace, shared by every closed generic form of this
        /// class.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        /// <summary>
        /// Kept after construction because test results and IsReadOnly resolve from it on each use.
        /// </summary>
        protected IUnityContainer container;
        protected IEventAggregator aggregator;
        /// <summary>
        /// Items shown for the node, in display order; a null entry is a separator, so loops over
        /// this list skip nulls.
        /// </summary>
        protected IList<IPropertyItem> properties;
        protected IUndoManager mgrUndo;
        protected IQKBLocale locale;
        protected IQKBErrorService svcError;
        /// <summary>
        /// Backing field; set through ValidationErrorMSG so the valid flag and MissingInformation
        /// stay in step with it.
        /// </summary>
        private string validationErrorMSG;
        /// <summary>
        /// Combined into IsReadOnly; changing it re-applies editability to every item.
        /// </summary>
        private bool isDisabledByPreviousNode;
        private TestingStatus status;

        /// <summary>The engine node this model wraps, as its own node type.</summary>
        protected T node
        {
            get { return (T)BFPPNode; }
        }

        /// <summary>
        /// Resolves all services up front, so the container must already hold registrations for
        /// them. Definition comes from the data access service's current entity through an as-cast,
        /// so it is null when that entity is not a definition.
        /// </summary>
        public NodePMBase(IUnityContainer container)
        {
            this.container = container;
            aggregator = this.container.Resolve<IEventAggregator>();
            mgrUndo = this.container.Resolve<IUndoManager>();
            this.locale = this.container.Resolve<IQKBLocale>();
            this.svcError = this.container.Resolve<IQKBErrorService>();
            Definition = this.container.Resolve<ICustomizeDataAccessService>().Entity as QualityKnowledgeBases.Objects.IQKBDefinition;
            this.isDisabledByPreviousNode = false;
        }

        #region Public Methods
        public override void InitialFromBlueFusion(DefNode ppNode)
        {
            // Base call comes first so BFPPNode, and thus node, is set before it is read below.
            base.InitialFromBlueFusion(ppNode);

            // A Note node keeps its text in the title and other nodes keep it in the comment;
            // UpdateNote writes back to the same place.
            Note = new PropertyTextItem("", (this.node is Note) ? this.node.GetTitle() : this.node.GetComment(), false, true);
            ((PropertyItemControls.PropertyItems.Base.PropertyItemBase)Note).Name = Resources.NoteDefaultTitle;
            Note.PropertyChanged +=
                (new QuickPropertyChangeHandler(
                        new Action(UpdateNote),
                        new PropertyChangedEventHandler(OnBasePropertyChanged),
                        "Value")).Handler;
            this.Name = (this.node is Note) ? Resources.NoteDefaultTitle : this.node.ToString();

            // The list is created fresh before the subclass fills it, and each item's editability
            // is then set from IsReadOnly.
            properties = new List<IPropertyItem>();
            InitPropertyItems();
            UpdatePropertyItemsEnabled();

            Note.PropertyChanged += new PropertyChangedEventHandler(OnBasePropertyChanged);
            // Validates once so the error message reflects the freshly loaded node before any
            // edit.
            ValidateChanges();
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// init node's property items
        /// </summary>
        protected abstract void InitPropertyItems();

        /// <summary>
        /// AddPropertyItemWithHandler is a easiest way to construct the property item list when init property items.
        /// item: property item added in the list.
        /// handler: handler of the action which listening to all items in 'params', if item.PropertyName not in the params, it will never be listened.
        /// params: array of property names.
        /// for example: AddPropertyItemWithHandler(propertyPhoneticSchemeItem, new Action(UpdatePhoneticSchemeLibrary), "SelectedShortName");
        /// </summary>
        /// <param name="item"></param>
        /// <param name="handler"></param>
        /// <param name="propertyNames"></param>
        protected void AddPropertyItemWithHandler(IPropertyItem item, Action handler, params string[] propertyNames)
        {
            // The item is added before its handler is attached, so insertion order is display
            // order.
            this.properties.Add(item);
            item.PropertyChanged +=
                (new QuickPropertyChangeHandler(
                        handler,
                        new PropertyChangedEventHandler(OnBasePropertyChanged),
                        propertyNames)).Handler;
        }

        /// <summary>
        /// Adds an item that writes to the node itself (through the collection-changed handler it was
        /// made with); its changes are only forwarded, so the node is validated and the update is
        /// published.
        /// </summary>
        protected void AddPropertyItemWithHandler(IPropertyItem item)
        {
            this.properties.Add(item);
            item.PropertyChanged += new PropertyChangedEventHandler(OnBasePropertyChanged);
        }

        protected void AddSeparator()
        {
            // A null entry marks a separator; UpdatePropertyItemsEnabled and Recover skip it.
            this.properties.Add(null);
        }

        /// <summary>
        /// Pushes the read-only state into each item; runs after the items are built and whenever
        /// IsDisabledByPreviousNode changes.
        /// </summary>
        private void UpdatePropertyItemsEnabled()
        {
            foreach (IPropertyItem item in this.PropertyItems)
            {
                if (item != null)
                {
                    item.IsContainerEditable = !this.IsReadOnly;
                }
            }
        }

        private void AddCommonPropertyChangedHandler()
        {
            foreach (IPropertyItem item in this.properties)
            {
                if (item != null)
                {
                    item.PropertyChanged += new PropertyChangedEventHandler(OnBasePropertyChanged);
                }
            }
            Note.PropertyChanged += new PropertyChangedEventHandler(OnBasePropertyChanged);
        }

        /// <summary>
        /// Turns an engine output into a test result. A null output yields null, and an output
        /// failing Valid() yields an InvalidTestResult with a fixed message. Otherwise the result
        /// type is resolved by name, first by the output's full type name; if that has no
        /// registration, the node's type name is appended to it, so node-specific results can be
        /// registered. Errors are shown and logged, not thrown.
        /// </summary>
        private ITestResult GernerateResult(object inputValue, Output o, int sensitivity)
        {
            ITestResult res = null;
            if (o != null)
            {
                if (!o.Valid())
                {
                    res = new TestResult.InvalidTestResult(Resources.DefinitionTestResultForInvalidOutput);
                }
                else
                {
                    try
                    {
                        try
                        {
                            res = container.Resolve<ITestResult>(o.GetType().ToString());
                        }
                        catch (ResolutionFailedException)
                        {
                            res = container.Resolve<ITestResult>(o.GetType().ToString() + this.BFPPNode.GetType().ToString());
                        }
                        res.NodePM = this;
                        res.InputValue = inputValue;
                        res.Model = o;
                        res.Sensitivity = sensitivity;
                    }
                    catch (Exception e)
                    {
                        this.svcError.PromptException(
                            Resources.DefinitionEditorErrorTitle,
                            Resources.DefinitionTestResultForFailToGenTestResult,
                            e,
                            System.Windows.MessageBoxButton.OK);
                        log.Error(string.Format("Failed to generate test result: Error - {0}.", e));
                    }
                }
            }
            return res;
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// IsEditable changes are dropped here. Items flip that flag for UI state, and letting it
        /// through would re-validate the node and publish an update for it.
        /// </summary>
        protected virtual void OnBasePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsEditable")
            {
                this.OnPropertyChanged(sender, e);
            }
        }

        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Validates this node and then each enclosing group in turn; the walk stops at the
            // first Group that is not an INodePM.
            INodePM pNode = this;
            while (pNode != null)
            {
                pNode.ValidateChanges();
                pNode = pNode.Group as INodePM;
            }

            try
            {
                // During Recover the items refire only to rewrite the node, so no update event is
                // published for them.
                if (!this.IsRecovering)
                {
                    this.aggregator.GetEvent<PFDNodeUpdateEvent>()
                                .Publish(new PFDNodeUpdateEventArgs(this, (sender as IPropertyItem).Name));
                }
            }
            catch (Exception e1)
            {
                log.Error(e1.ToString());
                svcError.PromptException(
                    Resources.DefinitionEditorErrorTitle,
                    Resources.DefinitionEditorErrorMsgForFailToHandlePropertyChanged,
                    e1,
                    MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Runs when the Note item's Value changes; for a Note node the text is also copied into
        /// Title.
        /// </summary>
        private void UpdateNote()
        {
            if (this.node is Note)
            {
                Title = Note.Value;
                this.node.SetTitle(Title);
            }
            else
            {
                this.node.SetComment(Note.Value);
            }
        }

        #endregion

        #region Public Properties
        public IEnumerable<IPropertyItem> PropertyItems
        {
            get
            {
                return properties;
            }
        }

        #region Recover

        public bool IsRecovering
        {
            get;
            protected set;
        }

        /// <summary>
        /// Replays every item's current value through RefireChanged so their handlers write it back
        /// to the engine node, then restores the background colour and the note. IsRecovering is
        /// set for the duration, so OnPropertyChanged still validates but publishes nothing.
        /// </summary>
        public virtual void Recover()
        {
            IsRecovering = true;
            foreach (IPropertyItem item in properties)
            {
                if (item != null)
                {
                    item.RefireChanged();
                }
            }
            RecoverColor();
            Note.RefireChanged();
            IsRecovering = false;
        }

        private void RecoverColor()
        {
            // The signed ARGB value is reinterpreted as unsigned for the engine; for example,
            // opaque white gives -1, which becomes 0xFFFFFFFF.
            this.BFPPNode.SetBackgroundColor((uint)BackgroundColor.ToArgb());
        }
        #endregion

        #region INodePropertyPM
        public IPropertyTextItem Note { get; private set; }

        /// <summary>
        /// The base check always passes and clears any earlier error; subclasses call it first and
        /// then add their own errors.
        /// </summary>
        public virtual bool ValidateChanges()
        {
            this.IsValidFromControl = true;
            this.ValidationErrorMSG = string.Empty;
            return true;
        }

        public string ValidationErrorMSG
        {
            get
            {
                return this.validationErrorMSG;
            }
            set
            {
                this.validationErrorMSG = value;
                FirePropertyChanged("ValidationErrorMSG");

                // Validity follows the message: null or empty means valid, so setting any text
                // marks the node invalid.
                this.IsValidFromControl = string.IsNullOrEmpty(this.validationErrorMSG);

                this.MissingInformation = value;
            }
        }
        #endregion

        #region INodeService
        public virtual void Hibernate()
        {
        }

        public bool IsReadOnly
        {
            get
            {
                // Resolves the current entity on every read; either a read-only definition or a
                // disabling previous node makes the node read-only.
                return ((IQKBEntity)(QualityKnowledgeBases.Objects.IQKBDefinition)this.container.Resolve<IEntity>()).IsReadOnly || this.IsDisabledByPreviousNode;
            }
        }

        public bool IsDisabledByPreviousNode
        {
            get
            {
                return this.isDisabledByPreviousNode;
            }
            set
            {
                this.isDisabledByPreviousNode = value;
                this.UpdatePropertyItemsEnabled();
            }
        }

        public bool CanRemove
        {
            get;
            protected set;
        }

        /// <summary>
        /// If the engine node takes libraries, collects the library file names it uses. Each
        /// non-empty name the vault recognises (return code 0) becomes a file entity built from the
        /// extension and scheme the vault reports. A failure for one file is shown, and the loop
        /// carries on with the next.
        /// </summary>
        public virtual IList<IQKBEntity> GetOpenableEntities()
        {
            IList<IQKBEntity> entities = new List<IQKBEntity>();

            if (BFPPNode.CanTakeLibrary())
            {
                List<string> libFiles = new List<string>();
                BFPPNode.LibraryFiles(libFiles);
                Vault kb = Vault.Instance();
                string scheme = string.Empty;
                string ext = string.Empty;
                foreach (string file in libFiles)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(file) && kb.GetInfoFromShortFilename(file, ref ext, ref scheme) == 0)
                        {
                            entities.Add(new QKBFileEntity(Utils.ExternalTools.GetTypeByExtension(ext), ext, scheme, this.locale));
                        }
                    }
                    catch (Exception e)
                    {
                        log.Error(e.ToString());
                        svcError.PromptException(
                            Resources.DefinitionEditorErrorTitle,
                            Resources.DefinitionEditorErrorMsgForFailToGetOpenableEntities,
                            e,
                            MessageBoxButton.OK);
                    }
                }
            }

            return entities;
        }
        #endregion

        #region INodeTestPM

        public TestingStatus Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
                FirePropertyChanged("Status");
            }
        }

        public string Infomation
        {
            get;
            private set;
        }

        public string TestingName
        {
            get
            {
                string name = this.Name;
                string tokenName = string.Empty;

                if (this.BelongsToTokenGroup(ref tokenName))
                {
                    name = string.Format(Resources.DefinitionTestViewBelongsToTokenGroupTitleFmt, name, tokenName);
                }

                return name;
            }
        }

        /// <summary>
        /// Walks up the group chain and stops at the first token-branch group, returning its name
        /// through tokenName; tokenName is left untouched when no such group exists.
        /// </summary>
        private bool BelongsToTokenGroup(ref string tokenName)
        {
            bool belToken = false;

            IGroupNodePM groupNode = this.Group as IGroupNodePM;
            while (groupNode != null)
            {
                if (groupNode is IGroupTokenBranchNodePM)
                {
                    belToken = true;
                    tokenName = groupNode.Name;
                    break;
                }
                groupNode = groupNode.Group as IGroupNodePM;
            }

            return belToken;
        }

        /// <summary>
        /// Loads the token-to-string map into an engine input, runs it through the node, and
        /// converts the output with GernerateResult. Errors are reported rather than thrown, and
        /// null is returned in that case.
        /// </summary>
        public ITestResult GetTestResult(Dictionary<string, string> Values, int sensitivity)
        {
            //call base method and evolve from Output object to ITestResult object.
            InputParsed instance = new InputParsed();
            instance.SetTokenStringMap(Values);
            ITestResult res = null;
            if (this.node != null)
            {
                try
                {
                    Output o = this.node.GetParsedOutput(instance, sensitivity);
                    res = GernerateResult(Values, o, sensitivity);
                }
                catch (BFExceptionSingle e)
                {
                    HandleBFExceptionSingleException(e);
                }
                catch (Exception e)
                {
                    log.Error(e.ToString());
                    svcError.PromptException(
                        Resources.DefinitionEditorErrorTitle,
                        Resources.DefinitionTestResultForFailToGetTestResult,
                        e,
                        MessageBoxButton.OK);
                }
            }
            // Placed after the try, so the engine input is released even after a handled error.
            instance.Destroy();
            return res;
        }

        /// <summary>
        /// Errors whose message starts with the -705 prefix are shown as a warning with the prefix
        /// removed; for example, "BF error -705: BlueFusion - text" becomes "text". Any other error
        /// is logged and shown as a failure. A null message is treated as empty and so takes the
        /// failure path.
        /// </summary>
        protected void HandleBFExceptionSingleException(BFExceptionSingle ex)
        {
            string msg = ex.GetMessage() ?? string.Empty;
            
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^(BF error -705: BlueFusion -)");
            System.Text.RegularExpressions.Match match = regex.Match(msg);
            
            if (match.Length > 0)
            {
                // Replace removes every occurrence of the matched prefix, then surrounding spaces
                // are trimmed.
                msg = msg.Replace(match.Value, "").Trim();
                this.svcError.PromptMessage(Resources.WarningDialogTitle, msg, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                log.Error(ex.ToString());
                svcError.PromptException(
                    Resources.DefinitionEditorErrorTitle,
                    Resources.DefinitionTestResultForFailToGetTestResult,
                    ex,
                    MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Same flow as the map overload, but the raw text goes to the node unparsed and is stored
        /// as the result's input value.
        /// </summary>
        public ITestResult GetTestResult(string value, int sensitivity)
        {
            //call base method and evolve from Output object to ITestResult object.
            InputUnparsed instance = new InputUnparsed();
            instance.SetText(value);
            ITestResult res = null;
            if (this.node != null)
            {
                try
                {
                    Output o = this.node.GetUnparsedOutput(instance, sensitivity);
                    res = GernerateResult(value, o, sensitivity);
                }
                catch (BFExceptionSingle e)
                {
                    HandleBFExceptionSingleException(e);
                }
                catch (Exception e)
                {
                    log.Error(e.ToString());
                    svcError.PromptException(
                        Resources.DefinitionEditorErrorTitle,
                        Resources.DefinitionTestResultForFailToGetTestResult,
                        e,
                        MessageBoxButton.OK);
                }
            }
            instance.Destroy();
            return res;
        }
        #endregion

        #region IDisposable
        public virtual void Dispose()
        {
        }
        #endregion
        #endregion

        #region Derfinition
        public QualityKnowledgeBases.Objects.IQKBDefinition Definition { get; private set; }
        #endregion
    }
}
