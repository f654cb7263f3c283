/*
 * Registers the customize-editors feature in a Unity container when the composite application
 * initializes this module. Initialize first loads per-node display defaults from an embedded XML
 * resource into BlueFusionPP. It then registers services, then views, presenters, node
 * presentation models and test-result types, and finally the options panel. Order matters wherever
 * a step builds an object at once: the editor manager, the grid helper and the importer list with
 * its icons are created during registration and depend on mappings made earlier. Most mappings are
 * keyed by a short kind string or by a type's ToString name, and an implementation is picked by
 * resolving with that same string.
 */
namespace FendeVel.Unity.CustomizeEditors
{
    using FendeVel.Framework.Logging;
    using Microsoft.Practices.Composite.Modularity;
    using Microsoft.Practices.Unity;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Xml;

    /// <summary>
    /// Module entry point that keeps the container it was given and fills it during Initialize. An
    /// instance holds no other state, so all the work happens inside the single Initialize call;
    /// the static logger and the static name field are shared by every instance.
    /// </summary>
    public class CustomizeEditorsModule : IModule
    {
        /// <summary>
        /// Target of every RegisterType, RegisterInstance and Resolve in this class. The
        /// constructor sets it once and nothing replaces it, so Initialize writes into the same
        /// container the module was built with.
        /// </summary>
        IUnityContainer container;

        #region Ctors

        /// <summary>
        /// Only stores the container. Nothing is registered until Initialize runs, so resolving
        /// this module's interfaces before then finds none of its mappings.
        /// </summary>
        public CustomizeEditorsModule(IUnityContainer container)
        {
            this.container = container;
        }

        #endregion





        #region IModule Members

        /// <summary>
        /// Runs the setup steps in a fixed order. If InitializeBFPP throws, its ModularityException
        /// leaves this method before any service or view is registered, and the closing debug
        /// message is not written.
        /// </summary>
        public void Initialize()
        {
            // Start marker. It pairs with the message at the end, so a log that shows only this
            // line points to a failure in one of the steps between them.
            log.Debug("CustomizeEditors module initializing");

            // Runs first so the BlueFusionPP node defaults are set before any view or presentation
            // model is registered or created. A resource entry that fails to parse stops module
            // loading here.
            InitializeBFPP();

            // Registers the icon, test-value and data-access services. The first two are
            // constructed immediately rather than on first use.
            RegisterServices();

            // Must come after RegisterServices. It resolves ICustomizeIconService to fetch the
            // importer icons, and Unity cannot resolve an interface that has no mapping, so
            // swapping these two calls would make that Resolve fail.
            RegisterViews();




            // Options Panel
            this.container.RegisterType<OptionsView.ICustomizeEditorsOptionsView, OptionsView.CustomizeEditorsOptionsView>();
            // Named registration under the shared IOptionsPanelPresenter interface. Unity's
            // ResolveAll returns only named mappings, and the name also keeps this mapping from
            // replacing an unnamed or differently named one for the same interface.
            this.container.RegisterType<Unity.Common.Views.Options.IOptionsPanelPresenter, OptionsView.CustomizeEditorsOptionsPresenter>("CustomizeEditors");

            // Written only when every step above returned without throwing.
            log.Debug("CustomizeEditors module initialized");
        }

        #endregion

        /// <summary>
        /// Streams the embedded bfpp XML and passes each recognised default to BlueFusionPP. It
        /// uses no tree and no schema: it remembers the name of the last opened element and reads
        /// each following text node by that name. The NodeType and DefinitionType texts set the
        /// target for later value tags, so in the resource they must come before the values they
        /// govern. They stay in force until the next NodeType or DefinitionType text replaces them.
        /// Text under a tag name that the chain does not list is skipped without error.
        /// </summary>
        private void InitializeBFPP()
        {
            // These context values carry across loop iterations. They are declared outside the try
            // so that both catch blocks can report the last values reached when a failure occurs.
            string nodeType = string.Empty;
            string definitionType = string.Empty;
            // Name of the most recent start element. End elements do not reset it, so any
            // non-whitespace text that follows a closing tag is attributed to the element that was
            // last opened.
            string currentTag = string.Empty;
            // Last trimmed text. It survives past the failing step so the error message can show
            // the value that was being handled.
            string currentValue = string.Empty;

            try
            {
                // Parses the resource string in memory through a StringReader, so no file is
                // opened. Properties.Resources.bfpp is the strongly typed accessor for a resource
                // embedded in the assembly.
                XmlTextReader reader = new XmlTextReader(new StringReader(Properties.Resources.bfpp));
                // Read visits every node in document order and returns false at the end of input.
                // Malformed markup makes it throw XmlException, which the general catch below
                // converts.
                while (reader.Read())
                {
                    // Only start elements update the tag. Attributes are never read, so every
                    // value must be supplied as element text.
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        currentTag = reader.Name;
                    }
                    else if (reader.NodeType == XmlNodeType.Text)
                    {
                        // Strips spaces, carriage returns and line feeds from both ends, but not
                        // tabs. A text made of a space, 12 and a line break becomes "12".
                        // Convert.ToInt32 would accept surrounding white space anyway, but string
                        // values such as titles and colors are passed on exactly as trimmed here.
                        currentValue = reader.Value.Trim(' ', '\r', '\n');

                        // The NodeType and DefinitionType texts only record context and make no
                        // BlueFusionPP call.
                        if (currentTag == "NodeType")
                        {
                            nodeType = currentValue;
                        }
                        else if (currentTag == "DefinitionType")
                        {
                            // Replaces the previous definition type. The node type is kept, so
                            // later values go to the pair made of the last of each.
                            definitionType = currentValue;
                        }
                        else
                        {
                            // Each recognised DefNode tag passes the current node type and
                            // definition type plus the value. String tags pass the trimmed text
                            // unchanged, and size tags convert it to an int first. A tag that
                            // matches none of these still falls through to the group check below.
                            if (currentTag == "DefaultBorderColor")
                            {
                                // Border color, background color and title are forwarded as raw
                                // text; any validation of their format happens inside
                                // BlueFusionPP, not here.
                                BlueFusionPP.DefNode.DefaultBorderColor(nodeType, definitionType, currentValue);
                            }
                            else if (currentTag == "DefaultBackgroundColor")
                            {
                                BlueFusionPP.DefNode.DefaultBackgroundColor(nodeType, definitionType, currentValue);
                            }
                            else if (currentTag == "DefaultTitle")
                            {
                                BlueFusionPP.DefNode.DefaultTitle(nodeType, definitionType, currentValue);
                            }
                            else if (currentTag == "DefaultTopSpacing")
                            {
                                // Convert.ToInt32 throws FormatException for empty or non-numeric
                                // text and OverflowException beyond the Int32 range, and both
                                // reach the general catch. Negative numbers pass: the text "-5"
                                // yields -5, because no range check is made here.
                                BlueFusionPP.DefNode.DefaultTopSpacing(nodeType, definitionType, Convert.ToInt32(currentValue));
                            }
                            else if (currentTag == "DefaultBottomSpacing")
                            {
                                BlueFusionPP.DefNode.DefaultBottomSpacing(nodeType, definitionType, Convert.ToInt32(currentValue));
                            }
                            else if (currentTag == "DefaultLeftSpacing")
                            {
                                BlueFusionPP.DefNode.DefaultLeftSpacing(nodeType, definitionType, Convert.ToInt32(currentValue));
                            }
                            else if (currentTag == "DefaultRightSpacing")
                            {
                                BlueFusionPP.DefNode.DefaultRightSpacing(nodeType, definitionType, Convert.ToInt32(currentValue));
                            }
                            else if (currentTag == "DefaultHeight")
                            {
                                // Height and width follow the same int conversion as the spacing
                                // tags, so the same parse failures apply.
                                BlueFusionPP.DefNode.DefaultHeight(nodeType, definitionType, Convert.ToInt32(currentValue));
                            }
                            else if (currentTag == "DefaultWidth")
                            {
                                BlueFusionPP.DefNode.DefaultWidth(nodeType, definitionType, Convert.ToInt32(currentValue));
                            }

                            // Padding tags take effect only while the current node type contains
                            // BFPP::GROUP as an ordinal, case-sensitive substring. The same
                            // padding tags under any other node type are silently ignored. This
                            // test runs after the DefNode chain for every non-context tag, but
                            // only the four padding names act on its result.
                            if (nodeType.Contains(@"BFPP::GROUP"))
                            {
                                if (currentTag == "DefaultTopPadding")
                                {
                                    // The group setters take the value before the definition type,
                                    // which is the reverse of the DefNode setters above. Keep that
                                    // argument order when adding another padding-style tag.
                                    BlueFusionPP.Group.DefaultTopPadding(nodeType, Convert.ToInt32(currentValue), definitionType);
                                }
                                else if (currentTag == "DefaultBottomPadding")
                                {
                                    BlueFusionPP.Group.DefaultBottomPadding(nodeType, Convert.ToInt32(currentValue), definitionType);
                                }
                                else if (currentTag == "DefaultLeftPadding")
                                {
                                    BlueFusionPP.Group.DefaultLeftPadding(nodeType, Convert.ToInt32(currentValue), definitionType);
                                }
                                else if (currentTag == "DefaultRightPadding")
                                {
                                    BlueFusionPP.Group.DefaultRightPadding(nodeType, Convert.ToInt32(currentValue), definitionType);
                                }
                            }
                        }
                    }
                }

                // Reached only after Read returns false, that is after the whole resource has been
                // consumed.
                reader.Close();
            }
            catch (BlueFusionPP.BFExceptionSingle)
            {
                // BlueFusionPP's own exception is converted to the modularity framework's
                // exception type. The message lists the definition type, node type, tag and value
                // that were current when it was thrown, which identifies the resource entry being
                // applied.
                throw new Microsoft.Practices.Composite.Modularity.ModularityException(
                    string.Format("Exception thrown while initializing BFPP\nDefinition: {0}\nNode: {1}\nTag: {2}\nValue: {3}", definitionType, nodeType, currentTag, currentValue));
            }
            catch (Exception)
            {
                // Any other failure, such as an XmlException from bad markup or a FormatException
                // from a non-numeric size, produces the same message. For example, a DefaultWidth
                // text of "wide" reports Tag DefaultWidth and Value wide, together with the node
                // and definition types read before it.
                throw new Microsoft.Practices.Composite.Modularity.ModularityException(
                    string.Format("Exception thrown while initializing BFPP\nDefinition: {0}\nNode: {1}\nTag: {2}\nValue: {3}", definitionType, nodeType, currentTag, currentValue));
            }
        }

        /// <summary>
        /// Chooses lifetimes. The icon and test-value services are built now and registered as
        /// instances, so every later Resolve of their interfaces returns that one object. The
        /// data-access service is mapped by type, and under Unity's default transient lifetime each
        /// Resolve creates a new object.
        /// </summary>
        private void RegisterServices()
        {
            // Resolving the concrete class lets Unity build it through constructor injection from
            // this container. Its dependencies must therefore already be resolvable when this line
            // runs.
            this.container.RegisterInstance<Services.ICustomizeIconService>(this.container.Resolve<Services.CustomizeIconService>());
            // Same eager pattern: a single test-value service object is shared by everyone who
            // resolves the interface.
            this.container.RegisterInstance<Services.ICustomizeTestValueService>(this.container.Resolve<Services.CustomizeTestValueService>());
            this.container.RegisterType<Services.ICustomizeDataAccessService, Services.CustomizeDataAccessService>();
        }

        /// <summary>
        /// Registers everything the editors need. Most calls are lazy type mappings, but a few
        /// lines resolve objects immediately and so depend on what was registered before them.
        /// Named registrations reuse short kind strings (Definition, ChopTable, Grammar, Phonetics,
        /// Regex, Scheme, Vocab) across several interfaces. Node presentation models, test results
        /// and their views use type-name strings as keys.
        /// </summary>
        private void RegisterViews()
        {
            // The manager is constructed now and that single object is registered, so every
            // consumer that resolves CustomizeEditorsManager shares it. Because it is built before
            // the views below are mapped, its constructor can rely only on mappings already made
            // by this point.
            this.container.RegisterInstance<CustomizeEditorsManager>(this.container.Resolve<CustomizeEditorsManager>());
            // Same eager pattern: one DataGridContextHelper object is shared by all resolvers.
            this.container.RegisterInstance<CustomizeEditors.Utils.DataGridContextHelper>(this.container.Resolve<CustomizeEditors.Utils.DataGridContextHelper>());

            //Commands
            container.RegisterType<Commands.ICustomizeCommands, Commands.CustomizeCommands>();



            // Data Importer
            IList<Views.DataImportWizards.DataImportWizardInfo> importerInfos = new List<Views.DataImportWizards.DataImportWizardInfo>();
            // Resolved here only to fetch the two importer icons. It returns the single instance
            // registered in RegisterServices.
            Services.ICustomizeIconService customizeIconService = this.container.Resolve<Services.ICustomizeIconService>();

            // Each entry pairs a display name taken from resources, a 16-pixel icon and a key
            // string. The key TABLE_MULTI_FIELDS equals the name of an IDataImportPresenter
            // registration below.
            importerInfos.Add(new Views.DataImportWizards.DataImportWizardInfo(
                Properties.Resources.DataImporterTableName,
                customizeIconService.GetIcon(@"Table16.png"),
                "TABLE_MULTI_FIELDS"));

            // The key FILE equals the name under which the file import wizard presenter is
            // registered below.
            importerInfos.Add(new Views.DataImportWizards.DataImportWizardInfo(
                Properties.Resources.DataImporterFileName,
                customizeIconService.GetIcon(@"FileText16.png"),
                "FILE"));

            // The list object itself becomes the registered instance, so every resolver receives
            // the same list and sees any change another makes to it. It holds two entries; the
            // TABLE_SINGLE_FIELD presenter below has no entry in it.
            this.container.RegisterInstance<IList<Views.DataImportWizards.DataImportWizardInfo>>(importerInfos);

            // Tree presentation model for data connections, mapped without a name.
            this.container.RegisterType<Views.DataImportWizards.IDataConnectionsTreeViewPM, Views.DataImportWizards.DataConnectionsTreeViewPM>();
            // Three named IDataImportPresenter mappings, where the name selects the presenter. For
            // example, resolving with "FILE" returns a FileDataImportWizardPresenter. Resolving
            // this interface with a name that is not registered fails in Unity.
            this.container.RegisterType<Views.DataImportWizards.IDataImportPresenter, Views.DataImportWizards.TableImportWizard.TableDataImportWizardPresenter>("TABLE_MULTI_FIELDS");
            // Reachable only by passing the name TABLE_SINGLE_FIELD directly, because the importer
            // list above does not carry that key.
            this.container.RegisterType<Views.DataImportWizards.IDataImportPresenter, Views.DataImportWizards.SingleFieldImportDialog.SingleFieldSelectionDialogPresenter>("TABLE_SINGLE_FIELD");
            this.container.RegisterType<Views.DataImportWizards.IDataImportPresenter, Views.DataImportWizards.FileImportWizard.FileDataImportWizardPresenter>("FILE");


            // Color Chooser
            this.container.RegisterType<PFDDiagram.ColorChooserView.IColorChooserPresenter, PFDDiagram.ColorChooserView.ColorChooserPresenter>();
            // The color chooser presenter and view are type mappings, so each Resolve creates new
            // objects.
            this.container.RegisterType<PFDDiagram.ColorChooserView.IColorChooserView, PFDDiagram.ColorChooserView.ColorChooserView>();




            //DefinitionEditor
            container.RegisterType<CustomizeEditors.Views.DefinitionViews.ConfirmBeforeApplyDialogView.IConfirmBeforeApplyDialogView, CustomizeEditors.Views.DefinitionViews.ConfirmBeforeApplyDialogView.ConfirmBeforeApplyDialogView>();
            // Dialog views for the definition editor. All are transient type mappings, so each
            // Resolve yields a new dialog.
            container.RegisterType<CustomizeEditors.Views.DefinitionViews.ReloadQKBDialogView.IReloadQKBDialogView, CustomizeEditors.Views.DefinitionViews.ReloadQKBDialogView.ReloadQKBDialogView>();
            // DefinitionCommands is mapped as a type, so each Resolve gives a new command object
            // rather than a shared one.
            container.RegisterType<CustomizeEditors.Commands.IDefinitionCommands, CustomizeEditors.Commands.DefinitionCommands>();
            // Named Definition, the first of the per-kind IQKBEntityEditorPresenter keys. Unlike
            // ChopTable, Grammar, Phonetics, Regex, Scheme and Vocab, Definition gets no
            // IQKBEntityPresenter mapping and no new-file wizard mapping.
            container.RegisterType<CustomizeEditors.Editor.IQKBEntityEditorPresenter, CustomizeEditors.Editor.DefinitionEditor.DefinitionEditorPresenter>("Definition");
            container.RegisterType<CustomizeEditors.Editor.DefinitionEditor.IDefinitionEditorView, CustomizeEditors.Editor.DefinitionEditor.DefinitionEditorView>();
            // The definition content presenter and view are mapped under their own interfaces
            // only, without a kind name.
            container.RegisterType<CustomizeEditors.Views.DefinitionView.IDefinitionPresenter, CustomizeEditors.Views.DefinitionView.DefinitionPresenter>();
            container.RegisterType<CustomizeEditors.Views.DefinitionView.IDefinitionView, CustomizeEditors.Views.DefinitionView.DefinitionView>();
            // Grid-option and node-color dialogs are mapped without names; one of each per
            // interface.
            container.RegisterType<CustomizeEditors.Views.DefinitionViews.GridOptionDialogView.IGridOptionDialogView, CustomizeEditors.Views.DefinitionViews.GridOptionDialogView.GridOptionDialogView>();
            container.RegisterType<CustomizeEditors.Views.DefinitionViews.NodeColorDialogView.INodeColorDialogView, CustomizeEditors.Views.DefinitionViews.NodeColorDialogView.NodeColorDialogView>();
            // Settings view for definitions, mapped without a name.
            container.RegisterType<CustomizeEditors.Views.DefinitionView.IDefinitionSettingView, CustomizeEditors.Views.DefinitionView.DefinitionSettingView>();

            //ChopTableEditor
            container.RegisterType<CustomizeEditors.Editor.IQKBEntityEditorPresenter, CustomizeEditors.Editor.ChopTableEditor.ChopTableEditorPresenter>("ChopTable");
            // ChopTable sets the pattern reused for Grammar, Phonetics, Regex and Vocab. Each kind
            // gets an editor presenter named by the kind, an editor view, a content presenter and
            // view, and the content presenter again under IQKBEntityPresenter with the same kind
            // name.
            container.RegisterType<CustomizeEditors.Editor.ChopTableEditor.IChopTableEditorView, CustomizeEditors.Editor.ChopTableEditor.ChopTableEditorView>();
            container.RegisterType<CustomizeEditors.Editor.ChopTableView.IChopTablePresenter, CustomizeEditors.Editor.ChopTableView.ChopTablePresenter>();
            container.RegisterType<CustomizeEditors.Editor.ChopTableView.IChopTableView, CustomizeEditors.Editor.ChopTableView.ChopTableView>();
            // Second mapping of ChopTablePresenter, this time named ChopTable. Lifetimes are
            // transient, so resolving IChopTablePresenter and this named IQKBEntityPresenter
            // produces two separate objects, not one shared presenter.
            container.RegisterType<CustomizeEditors.Views.IQKBEntityPresenter, CustomizeEditors.Editor.ChopTableView.ChopTablePresenter>("ChopTable");
            //GrammarEditor
            container.RegisterType<CustomizeEditors.Editor.IQKBEntityEditorPresenter, CustomizeEditors.Editor.GrammarEditor.GrammarEditorPresenter>("Grammar");
            // Grammar block, with the same shape as ChopTable.
            container.RegisterType<CustomizeEditors.Editor.GrammarEditor.IGrammarEditorView, CustomizeEditors.Editor.GrammarEditor.GrammarEditorView>();
            container.RegisterType<CustomizeEditors.Editor.GrammarView.IGrammarPresenter, CustomizeEditors.Editor.GrammarView.GrammarPresenter>();
            container.RegisterType<CustomizeEditors.Editor.GrammarView.IGrammarView, CustomizeEditors.Editor.GrammarView.GrammarView>();
            // The kind name Grammar matches the editor presenter name registered just above.
            container.RegisterType<CustomizeEditors.Views.IQKBEntityPresenter, CustomizeEditors.Editor.GrammarView.GrammarPresenter>("Grammar");

            //PhoneticsEditor
            container.RegisterType<CustomizeEditors.Editor.IQKBEntityEditorPresenter, CustomizeEditors.Editor.PhoneticsEditor.PhoneticsEditorPresenter>("Phonetics");
            // Phonetics block, with the same shape as ChopTable.
            container.RegisterType<CustomizeEditors.Editor.PhoneticsEditor.IPhoneticsEditorView, CustomizeEditors.Editor.PhoneticsEditor.PhoneticsEditorView>();
            container.RegisterType<CustomizeEditors.Editor.PhoneticsView.IPhoneticsPresenter, CustomizeEditors.Editor.PhoneticsView.PhoneticsPresenter>();
            container.RegisterType<CustomizeEditors.Editor.PhoneticsView.IPhoneticsView, CustomizeEditors.Editor.PhoneticsView.PhoneticsView>();
            // The kind name Phonetics matches the editor presenter name and the new-file wizard
            // name below.
            container.RegisterType<CustomizeEditors.Views.IQKBEntityPresenter, CustomizeEditors.Editor.PhoneticsView.PhoneticsPresenter>("Phonetics");
            //RegexLibraryEditor
            container.RegisterType<CustomizeEditors.Editor.IQKBEntityEditorPresenter, CustomizeEditors.Editor.RegexLibraryEditor.RegexLibraryEditorPresenter>("Regex");
            // Regex library block, with the same shape as ChopTable.
            container.RegisterType<CustomizeEditors.Editor.RegexLibraryEditor.IRegexLibraryEditorView, CustomizeEditors.Editor.RegexLibraryEditor.RegexLibraryEditorView>();
            container.RegisterType<CustomizeEditors.Editor.RegexLibraryView.IRegexLibraryPresenter, CustomizeEditors.Editor.RegexLibraryView.RegexLibraryPresenter>();
            container.RegisterType<CustomizeEditors.Editor.RegexLibraryView.IRegexLibraryView, CustomizeEditors.Editor.RegexLibraryView.RegexLibraryView>();
            // The key is Regex, not the longer library name; the new-file wizard below uses the
            // same short key.
            container.RegisterType<CustomizeEditors.Views.IQKBEntityPresenter, CustomizeEditors.Editor.RegexLibraryView.RegexLibraryPresenter>("Regex");
            //SchemeEditor
            container.RegisterType<CustomizeEditors.Editor.IQKBEntityEditorPresenter, CustomizeEditors.Editor.SchemeEditor.SchemeEditorPresenter>("Scheme");
            // Scheme registers only its editor presenter and view here. Its IQKBEntityPresenter
            // mapping, also named Scheme, is made in the SchemeView block below. The order of lazy
            // RegisterType calls does not matter as long as all of them run before the first
            // Resolve.
            container.RegisterType<CustomizeEditors.Editor.SchemeEditor.ISchemeEditorView, CustomizeEditors.Editor.SchemeEditor.SchemeEditorView>();

            //Views EntryDialog
            container.RegisterType<CustomizeEditors.Views.EntryDialogView.IEntryDialogView, CustomizeEditors.Views.EntryDialogView.EntryDialogView>();
            //Views NotesView NoteEditDialogView
            container.RegisterType<CustomizeEditors.Views.NotesView.NoteEditDialogView.INoteEditDialogView, CustomizeEditors.Views.NotesView.NoteEditDialogView.NoteEditDialogView>();
            //Views QKBEntitySaveAsDialogView
            container.RegisterType<CustomizeEditors.Views.QKBEntitySaveAsDialogView.IQKBEntitySaveAsDialogView, CustomizeEditors.Views.QKBEntitySaveAsDialogView.QKBEntitySaveAsDialogView>();
            //Views SchemeView
            container.RegisterType<CustomizeEditors.Views.SchemeView.ISchemePresenter, CustomizeEditors.Views.SchemeView.SchemePresenter>();
            // Scheme content view, paired with the presenter above.
            container.RegisterType<CustomizeEditors.Views.SchemeView.ISchemeView, CustomizeEditors.Views.SchemeView.SchemeView>();
            // Completes the Scheme kind: editor presenter, content presenter and new-file wizard
            // all use the name Scheme.
            container.RegisterType<CustomizeEditors.Views.IQKBEntityPresenter, CustomizeEditors.Views.SchemeView.SchemePresenter>("Scheme");
            //Views TwoColumnsView
            container.RegisterType<CustomizeEditors.Views.TwoColumnsView.ITwoColumnPresenter, CustomizeEditors.Views.TwoColumnsView.TwoColumnPresenter>();
            // The two-column presenter and view are mapped without names, so one implementation
            // serves each interface.
            container.RegisterType<CustomizeEditors.Views.TwoColumnsView.ITwoColumnsView, CustomizeEditors.Views.TwoColumnsView.TwoColumnView>();
            //Views SchemeSettingsView
            container.RegisterType<CustomizeEditors.Views.SchemeSettingsView.ISchemeSettingsView, CustomizeEditors.Views.SchemeSettingsView.SchemeSettingsView>();
            //Views ContentListDialogView
            container.RegisterType<CustomizeEditors.Views.ContentListDialogView.IContentListDialogView, CustomizeEditors.Views.ContentListDialogView.ContentListDialogView>();
            //Views SchemeStandardsView
            container.RegisterType<CustomizeEditors.Views.SchemeStandardsView.ISchemeStandardsPresenter, CustomizeEditors.Views.SchemeStandardsView.SchemeStandardsPresenter>();
            // Scheme standards presenter and view pair, both transient.
            container.RegisterType<CustomizeEditors.Views.SchemeStandardsView.ISchemeStandardsView, CustomizeEditors.Views.SchemeStandardsView.SchemeStandardsView>();
            //Views ClusterView
            container.RegisterType<CustomizeEditors.Views.ClusterView.IClusterPresenter, CustomizeEditors.Views.ClusterView.ClusterPresenter>();
            // Cluster presenter and view pair, both transient.
            container.RegisterType<CustomizeEditors.Views.ClusterView.IClusterView, CustomizeEditors.Views.ClusterView.ClusterView>();
            //Views FindPane
            container.RegisterType<CustomizeEditors.Views.FindPane.IFindPaneView, CustomizeEditors.Views.FindPane.FindPaneView>();
            //VocabularyEditor
            container.RegisterType<CustomizeEditors.Editor.IQKBEntityEditorPresenter, CustomizeEditors.Editor.VocabularyEditor.VocabularyEditorPresenter>("Vocab");
            // Vocabulary block, with the same shape as ChopTable; its kind key is the short name
            // Vocab.
            container.RegisterType<CustomizeEditors.Editor.VocabularyEditor.IVocabularyEditorView, CustomizeEditors.Editor.VocabularyEditor.VocabularyEditorView>();
            container.RegisterType<CustomizeEditors.Editor.VocabularyView.IVocabularyPresenter, CustomizeEditors.Editor.VocabularyView.VocabularyPresenter>();
            container.RegisterType<CustomizeEditors.Editor.VocabularyView.IVocabularyView, CustomizeEditors.Editor.VocabularyView.VocabularyView>();
            // The kind name Vocab matches the editor presenter name above and the wizard name
            // below.
            container.RegisterType<CustomizeEditors.Views.IQKBEntityPresenter, CustomizeEditors.Editor.VocabularyView.VocabularyPresenter>("Vocab");
            //NewSchemeWizard
            container.RegisterType<CustomizeEditors.Views.NewQKBFileWizardViews.INewQKBFileWizardPresenter, CustomizeEditors.Views.NewQKBFileWizardViews.NewSchemeWizard.NewSchemeWizardPresenter>("Scheme");
            // The new-file wizard presenters share INewQKBFileWizardPresenter and differ only by
            // kind name. The six names match the IQKBEntityPresenter names, so the same kind
            // string resolves both the content presenter and the wizard.
            container.RegisterType<CustomizeEditors.Views.NewQKBFileWizardViews.INewQKBFileWizardPresenter, CustomizeEditors.Views.NewQKBFileWizardViews.NewChopTableWizard.NewChopTableWizardPresenter>("ChopTable");
            container.RegisterType<CustomizeEditors.Views.NewQKBFileWizardViews.INewQKBFileWizardPresenter, CustomizeEditors.Views.NewQKBFileWizardViews.NewGrammarWizard.NewGrammarWizardPresenter>("Grammar");
            container.RegisterType<CustomizeEditors.Views.NewQKBFileWizardViews.INewQKBFileWizardPresenter, CustomizeEditors.Views.NewQKBFileWizardViews.NewPhoneticsWizard.NewPhoneticsWizardPresenter>("Phonetics");
            container.RegisterType<CustomizeEditors.Views.NewQKBFileWizardViews.INewQKBFileWizardPresenter, CustomizeEditors.Views.NewQKBFileWizardViews.NewRegexLibWizard.NewRegexLibWizardPresenter>("Regex");
            // The last wizard key, Vocab; a repeated interface-and-name pair would replace an
            // earlier mapping, because Unity keeps the last registration.
            container.RegisterType<CustomizeEditors.Views.NewQKBFileWizardViews.INewQKBFileWizardPresenter, CustomizeEditors.Views.NewQKBFileWizardViews.NewVocabLibWizard.NewVocabLibWizardPresenter>("Vocab");
            //QKBEntitySettingsView
            container.RegisterType<CustomizeEditors.Views.QKBEntitySettingsView.IQKBEntitySettingsPresenter, CustomizeEditors.Views.QKBEntitySettingsView.QKBEntitySettingsPresenter>();
            // Settings presenter and view for an entity, mapped without names.
            container.RegisterType<CustomizeEditors.Views.QKBEntitySettingsView.IQKBEntitySettingsView, CustomizeEditors.Views.QKBEntitySettingsView.QKBEntitySettingsView>();
            //SchemeOptionsView
            container.RegisterType<CustomizeEditors.Views.SchemeOptionsView.ISchemeOptionsPresenter, CustomizeEditors.Views.SchemeOptionsView.SchemeOptionsPresenter>();
            // Scheme options presenter and view pair.
            container.RegisterType<CustomizeEditors.Views.SchemeOptionsView.ISchemeOptionsView, CustomizeEditors.Views.SchemeOptionsView.SchemeOptionsView>();
            //SchemeSettingsView
            container.RegisterType<CustomizeEditors.Views.SchemeSettingsView.ISchemeSettingsPresenter, CustomizeEditors.Views.SchemeSettingsView.SchemeSettingsPresenter>();
            //TestingView
            container.RegisterType<CustomizeEditors.Views.TestingView.ITestingPresenter, CustomizeEditors.Views.TestingView.TestingPresenter>();
            // Testing presenter and view pair. The test-result types it may display are mapped
            // further down.
            container.RegisterType<CustomizeEditors.Views.TestingView.ITestingView, CustomizeEditors.Views.TestingView.TestingView>();
            //PropertiesView
            container.RegisterType<CustomizeEditors.Views.PropertiesView.IPropertiesPresenter, CustomizeEditors.Views.PropertiesView.PropertiesPresenter>();
            // Properties presenter and view pair.
            container.RegisterType<CustomizeEditors.Views.PropertiesView.IPropertiesView, CustomizeEditors.Views.PropertiesView.PropertiesView>();
            //PFDView
            container.RegisterType<CustomizeEditors.Views.PFDView.IPFDPresenter, CustomizeEditors.Views.PFDView.PFDPresenter>();
            // PFD presenter and view pair.
            container.RegisterType<CustomizeEditors.Views.PFDView.IPFDView, CustomizeEditors.Views.PFDView.PFDView>();
            //NotesView
            container.RegisterType<CustomizeEditors.Views.NotesView.INotesPresenter, CustomizeEditors.Views.NotesView.NotesPresenter>();
            // Notes presenter and view. The note edit dialog is mapped earlier under its own
            // interface.
            container.RegisterType<CustomizeEditors.Views.NotesView.INotesView, CustomizeEditors.Views.NotesView.NotesView>();
            //TreeComparisonView
            container.RegisterType<CustomizeEditors.Views.TreeComparisonView.ITreeComparisonPresenter, CustomizeEditors.Views.TreeComparisonView.TreeComparisonPresenter>();
            // Tree comparison presenter and view pair.
            container.RegisterType<CustomizeEditors.Views.TreeComparisonView.ITreeComparisonView, CustomizeEditors.Views.TreeComparisonView.TreeComparisonView>();
            //ErrorLogView
            container.RegisterType<CustomizeEditors.Views.ErrorLogView.IErrorLogPresenter, CustomizeEditors.Views.ErrorLogView.ErrorLogPresenter>();
            // Error log presenter and view pair, the last of the plain view mappings.
            container.RegisterType<CustomizeEditors.Views.ErrorLogView.IErrorLogView, CustomizeEditors.Views.ErrorLogView.ErrorLogView>();









            // The property-grid registrations are grouped in their own method and run here, before
            // the node presentation models are mapped.
            initDefinitionEditorPropertiesView();












            // Initialize presentation models for all nodes
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibSchemePreprocessingPM>(typeof(BlueFusionPP.DefNodeLibSchemePreprocessing).ToString()
            );
            // One INodePM mapping for each BlueFusionPP node or group class, named by that class's
            // Type.ToString text, namespace included. The name string is the only link between the
            // two, so renaming or moving a BlueFusionPP class changes its key. A repeated key
            // would replace the earlier mapping.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodePatternGuessLocalePM>(typeof(BlueFusionPP.DefNodePatternGuessLocale).ToString()
   );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NotePM>(typeof(BlueFusionPP.Note).ToString()
   );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeDefinitionMatchPM>(typeof(BlueFusionPP.DefNodeDefinitionMatch).ToString()
     );
            // Many group classes share BlankGroupPM: the keys differ, the implementation type is
            // the same, and each Resolve creates a separate instance.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibSchemePreprocessing).ToString()
      );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.GroupTokenMatchCatPM>(typeof(BlueFusionPP.GroupTokenMatchCat).ToString()
         );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupCategorization).ToString()
       );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupNormalization).ToString()
       );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeNormalizationUppercasePM>(typeof(BlueFusionPP.DefNodeNormalizationUppercase).ToString()
       );
            // The regex normalization group has its own presentation model rather than
            // BlankGroupPM, unlike most library groups here.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.GroupLibRegexNormalizationPM>(typeof(BlueFusionPP.GroupLibRegexNormalization).ToString()
          );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibVocab).ToString()
   );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibRegexNormalizationPM>(typeof(BlueFusionPP.DefNodeLibRegexNormalization).ToString()
        );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibVocabPM>(typeof(BlueFusionPP.DefNodeLibVocab).ToString()
);
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibRegexCategorization).ToString()
       );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibRegexCategorizationPM>(typeof(BlueFusionPP.DefNodeLibRegexCategorization).ToString()
      );
            // BlankNodePM plays the same shared role for node classes, for example the
            // number-check node.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankNodePM>(typeof(BlueFusionPP.DefNodeNumberCheck).ToString()
   );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeDefaultCategoriesPM>(typeof(BlueFusionPP.DefNodeDefaultCategories).ToString()
);
            // The token combination rule gets a dedicated presentation model at both group level
            // and node level.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.GroupTokenCombRulePM>(typeof(BlueFusionPP.GroupTokenCombRule).ToString()
   );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeTokenCombRulePM>(typeof(BlueFusionPP.DefNodeTokenCombRule).ToString()
     );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.GroupTokenMatchPM>(typeof(BlueFusionPP.GroupTokenMatch).ToString()
        );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupSpeller).ToString()
    );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeSpellerPM>(typeof(BlueFusionPP.DefNodeSpeller).ToString()
     );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupNormalizationMatch).ToString()
    );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeNormalizationUppercaseMatchPM>(typeof(BlueFusionPP.DefNodeNormalizationUppercaseMatch).ToString()
        );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibRegexMatch).ToString()
     );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibRegexMatchPM>(typeof(BlueFusionPP.DefNodeLibRegexMatch).ToString()
  );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibVocabNoise).ToString()
       );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibVocabNoisePM>(typeof(BlueFusionPP.DefNodeLibVocabNoise).ToString()
     );
            // The scheme-match group has its own presentation model, unlike the other scheme
            // library groups, which use BlankGroupPM.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.GroupLibSchemeMatchPM>(typeof(BlueFusionPP.GroupLibSchemeMatch).ToString()
     );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibSchemeMatchPM>(typeof(BlueFusionPP.DefNodeLibSchemeMatch).ToString()
      );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibRegexTransform).ToString()
 );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibRegexTransformPM>(typeof(BlueFusionPP.DefNodeLibRegexTransform).ToString()
        );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibPhonetics).ToString()
      );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibPhoneticsPM>(typeof(BlueFusionPP.DefNodeLibPhonetics).ToString()
  );
            // The matchcode layout node has its own presentation model. Its test output is keyed
            // together with this node's type name further down.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeMatchcodeLayoutPM>(typeof(BlueFusionPP.DefNodeMatchcodeLayout).ToString()
          );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeMatchScoreThresholdPM>(typeof(BlueFusionPP.DefNodeMatchScoreThreshold).ToString()
         );
            // The match-encoding node shares BlankNodePM, although its output also has a combined
            // test-result key below.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankNodePM>(typeof(BlueFusionPP.DefNodeMatchEncoding).ToString()
    );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeEmbedDefinitionTokenizePM>(typeof(BlueFusionPP.DefNodeEmbedDefinitionTokenize).ToString()
  );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeDefinitionCasePM>(typeof(BlueFusionPP.DefNodeDefinitionCase).ToString()
       );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibRegexPreprocessing).ToString()
   );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibRegexPreprocessingPM>(typeof(BlueFusionPP.DefNodeLibRegexPreprocessing).ToString()
  );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibChop).ToString()
      );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibChopPM>(typeof(BlueFusionPP.DefNodeLibChop).ToString()
);
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibSchemeKnownWord).ToString()
            );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibSchemeKnownWordPM>(typeof(BlueFusionPP.DefNodeLibSchemeKnownWord).ToString()
  );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibRegexKnownPattern).ToString()
            );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibRegexKnownPatternPM>(typeof(BlueFusionPP.DefNodeLibRegexKnownPattern).ToString()
 );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeDefaultCasingPM>(typeof(BlueFusionPP.DefNodeDefaultCasing).ToString()
          );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankNodePM>(typeof(BlueFusionPP.DefNodeCaseConcatenator).ToString()
      );
            // Postprocessing and standardization regex groups each have a dedicated group
            // presentation model.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.GroupLibRegexPostprocessingPM>(typeof(BlueFusionPP.GroupLibRegexPostprocessing).ToString()
          );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibRegexPostprocessingPM>(typeof(BlueFusionPP.DefNodeLibRegexPostprocessing).ToString()
        );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.GroupLibRegexStandardizationPM>(typeof(BlueFusionPP.GroupLibRegexStandardization).ToString()
         );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibRegexStandardizationPM>(typeof(BlueFusionPP.DefNodeLibRegexStandardization).ToString()
      );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeDefinitionIdentificationPM>(typeof(BlueFusionPP.DefNodeDefinitionIdentification).ToString()
          );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibSchemeIdentification).ToString()
           );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibSchemeIdentificationPM>(typeof(BlueFusionPP.DefNodeLibSchemeIdentification).ToString()
     );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupPatternIdentification).ToString()
        );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodePatternIdentificationPM>(typeof(BlueFusionPP.DefNodePatternIdentification).ToString()
            );
            // The entity-scoring node uses BlankNodePM.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankNodePM>(typeof(BlueFusionPP.DefNodeEntityScoring).ToString()
         );
            // Parse
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeDefinitionParsePM>(typeof(BlueFusionPP.DefNodeDefinitionParse).ToString()
           );
            // Parse section: the pattern-parse group uses BlankGroupPM, while its node and the
            // token-mapping parse node have their own presentation models.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupPatternParse).ToString()
            );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodePatternParsePM>(typeof(BlueFusionPP.DefNodePatternParse).ToString()
            );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeTokenMappingParsePM>(typeof(BlueFusionPP.DefNodeTokenMappingParse).ToString()
      );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeDefinitionStandardizationPM>(typeof(BlueFusionPP.DefNodeDefinitionStandardization).ToString()
     );
            // The token standardization group has a dedicated presentation model.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.GroupTokenStandardizationPM>(typeof(BlueFusionPP.GroupTokenStandardization).ToString()
        );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeEmbedDefinitionCasePM>(typeof(BlueFusionPP.DefNodeEmbedDefinitionCase).ToString()
      );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeTokenConcatenatorPM>(typeof(BlueFusionPP.DefNodeTokenConcatenator).ToString()
    );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeDefinitionAnalysisPM>(typeof(BlueFusionPP.DefNodeDefinitionAnalysis).ToString()
        );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeDefinitionGuessLocalePM>(typeof(BlueFusionPP.DefNodeDefinitionGuessLocale).ToString()
      );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeEmbedDefinitionGuessLanguagePM>(typeof(BlueFusionPP.DefNodeEmbedDefinitionGuessLanguage).ToString()
  );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibRegexGuess).ToString()
         );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibRegexGuessPM>(typeof(BlueFusionPP.DefNodeLibRegexGuess).ToString()
 );
            // The word-analysis group has its own presentation model, while the guess-locale
            // pattern group next to it uses BlankGroupPM.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.GroupWordAnalysisPM>(typeof(BlueFusionPP.GroupWordAnalysis).ToString()
        );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupPatternGuessLocale).ToString()
   );
            // Guess-locale scoring maps to BlankNodePM, while guess-language scoring just below
            // has its own class.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankNodePM>(typeof(BlueFusionPP.DefNodeGuessLocaleScoring).ToString()
     );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeGuessLanguageScoringPM>(typeof(BlueFusionPP.DefNodeGuessLanguageScoring).ToString()
    );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeDefinitionGenderPM>(typeof(BlueFusionPP.DefNodeDefinitionGender).ToString()
    );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeGenderTokenOrderPM>(typeof(BlueFusionPP.DefNodeGenderTokenOrder).ToString()
  );
            // Gender token and gender vocabulary groups both get dedicated presentation models.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.GroupTokenGenderPM>(typeof(BlueFusionPP.GroupTokenGender).ToString()
       );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.GroupLibVocabGenderPM>(typeof(BlueFusionPP.GroupLibVocabGender).ToString()
     );
            // The plain guess-language definition node maps to BlankNodePM, while the embedded
            // guess-language node above has its own class; the two keys are different type names.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankNodePM>(typeof(BlueFusionPP.DefNodeDefinitionGuessLanguage).ToString()
      );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.GroupLibSchemeLanguagePM>(typeof(BlueFusionPP.GroupLibSchemeLanguage).ToString()
            );
            // This call and the extraction definition node mapping after it share a line but are
            // separate registrations.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibSchemeLanguagePM>(typeof(BlueFusionPP.DefNodeLibSchemeLanguage).ToString()
); this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeDefinitionExtractionPM>(typeof(BlueFusionPP.DefNodeDefinitionExtraction).ToString()
);
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupLibSchemeExtraction).ToString()
            );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeLibSchemeExtractionPM>(typeof(BlueFusionPP.DefNodeLibSchemeExtraction).ToString()
   );
            // GroupExtraction has its own presentation model, while GroupLibSchemeExtraction and
            // GroupPatternExtraction use BlankGroupPM.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.GroupExtractionPM>(typeof(BlueFusionPP.GroupExtraction).ToString()
 );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupPatternExtraction).ToString()
    );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodePatternExtractionPM>(typeof(BlueFusionPP.DefNodePatternExtraction).ToString()
 );
            // The pattern-extraction summary node uses BlankNodePM.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankNodePM>(typeof(BlueFusionPP.DefNodePatternExtractionSummary).ToString()
            );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeTokenMappingExtractionPM>(typeof(BlueFusionPP.DefNodeTokenMappingExtraction).ToString()
           );
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM>(typeof(BlueFusionPP.GroupNormalizationStandardization).ToString()
           );
            // The trim normalization node is the last node mapping.
            this.container.RegisterType<CustomizeEditors.PresentationModels.DefinitionNodePM.INodePM, CustomizeEditors.PresentationModels.DefinitionNodePM.NodeNormalizationTrimPM>(typeof(BlueFusionPP.DefNodeNormalizationTrim).ToString()
  );



            // A single unnamed presenter shows test results for a node.
            this.container.RegisterType<CustomizeEditors.Views.TestingView.IDefNodeTestingResultPresenter, CustomizeEditors.Views.TestingView.DefNodeTestingResultPresenter>();




            // ITestResult mappings are keyed by the name of the BlueFusionPP output class a test
            // produces, built the same way as the INodePM keys.
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeTokenMappingsTestResult>(typeof(BlueFusionPP.OutputNodeTokenMappings).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeMultiWordTransformTestResult>(typeof(BlueFusionPP.OutputNodeMultiWordTransform).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeSubstitutionTestResult>(typeof(BlueFusionPP.OutputNodeSubstitution).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeMultiInputPhraseTransformTestResult>(typeof(BlueFusionPP.OutputNodeMultiInputPhraseTransform).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeSpellerTestResult>(typeof(BlueFusionPP.OutputNodeSpeller).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeLibVocabNoiseTestResult>(typeof(BlueFusionPP.OutputNodeLibVocabNoise).ToString());
            // Matchcode layout output is keyed by its output class name joined directly, with no
            // separator, to a definition node class name. The result class therefore also depends
            // on which node produced the output: the score-threshold and encoding nodes both map
            // to NodeMatchcodeLayoutTestResult. No mapping exists for the output class name alone.
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeMatchcodeLayoutTestResult>(typeof(BlueFusionPP.OutputNodeMatchcodeLayout).ToString() + typeof(BlueFusionPP.DefNodeMatchScoreThreshold).ToString());
            // Same result class as the line above, reached through the encoding node's name.
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeMatchcodeLayoutTestResult>(typeof(BlueFusionPP.OutputNodeMatchcodeLayout).ToString() + typeof(BlueFusionPP.DefNodeMatchEncoding).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeMultiStringsTestResult>(typeof(BlueFusionPP.OutputNodeMultiStrings).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeKnownWordTestResult>(typeof(BlueFusionPP.OutputNodeKnownWord).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeEntityTestResult>(typeof(BlueFusionPP.OutputNodeEntity).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeGuessLocaleScoringTestResult>(typeof(BlueFusionPP.OutputNodeGuessLocaleScoring).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeGuessLanguageScoringTestResult>(typeof(BlueFusionPP.OutputNodeGuessLanguageScoring).ToString());
            // The group and node outputs of the regex guess each have their own result class.
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.GroupLibRegexGuessTestResult>(typeof(BlueFusionPP.OutputGroupLibRegexGuess).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeLibRegexGuessTestResult>(typeof(BlueFusionPP.OutputNodeLibRegexGuess).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.GroupLibSchemeLanguageTestResult>(typeof(BlueFusionPP.OutputGroupLibSchemeLanguage).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeLibSchemeLanguageTestResult>(typeof(BlueFusionPP.OutputNodeLibSchemeLanguage).ToString());
            // ITestResultView is keyed by result interface or class names rather than BlueFusionPP
            // names; the IDataTableTestResult key selects DataTableTestResultView.
            this.container.RegisterType<CustomizeEditors.Views.TestingView.TestResult.TestResultView.ITestResultView, CustomizeEditors.Views.TestingView.TestResult.TestResultView.DataTableTestResultView>(typeof(CustomizeEditors.Views.TestingView.TestResult.IDataTableTestResult).ToString());

            // Token combination rule outputs have separate node and group result classes, matching
            // the two presentation models above.
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeTokenCombRuleTestResult>(typeof(BlueFusionPP.OutputNodeTokenCombRule).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.GroupTokenCombRuleTestResult>(typeof(BlueFusionPP.OutputGroupTokenCombRule).ToString());

            // The key is the name of ITestResult itself, which maps to the general TestResultView.
            this.container.RegisterType<CustomizeEditors.Views.TestingView.TestResult.TestResultView.ITestResultView, CustomizeEditors.Views.TestingView.TestResult.TestResultView.TestResultView>(typeof(CustomizeEditors.PresentationModels.ITestResult).ToString());

            // LibVocab output result; its tree-table views are keyed by interface further down.
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeLibVocabTestResult>(typeof(BlueFusionPP.OutputNodeLibVocab).ToString());
            // Third matchcode key: output name plus the matchcode layout node name, mapped to a
            // result class of its own. For output class X.A and node class X.B, the key is the
            // string X.AX.B.
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeMatchcodeLayout_DefNodeMatchcodeLayoutTestResult>(typeof(BlueFusionPP.OutputNodeMatchcodeLayout).ToString() + typeof(BlueFusionPP.DefNodeMatchcodeLayout).ToString());



            // The two tree-table result interfaces are keys for both ITreeDataTableTestView and
            // ITestResultView. The outer view is the same TreeDataTableTestResultView for both,
            // while the inner tree view differs: one class for LibVocab results and another for
            // matchcode layout results.
            this.container.RegisterType<CustomizeEditors.Views.TestResultView.ITreeDataTableTestView, CustomizeEditors.Views.TestResultView.TreeDataTableLibVocabTestView>(typeof(CustomizeEditors.PresentationModels.TestResult.ITreeDataTableLibVocabTestResult).ToString());
            this.container.RegisterType<CustomizeEditors.Views.TestResultView.ITreeDataTableTestView, CustomizeEditors.Views.TestResultView.TreeDataTableMatchcodeLayoutTestView>(typeof(CustomizeEditors.PresentationModels.TestResult.ITreeDataTableMatchcodeLayoutTestResult).ToString());
            // Both tree-table result interfaces resolve to the same outer view class under
            // ITestResultView.
            this.container.RegisterType<CustomizeEditors.Views.TestingView.TestResult.TestResultView.ITestResultView, CustomizeEditors.Views.TestResultView.TreeDataTableTestResultView>(typeof(CustomizeEditors.PresentationModels.TestResult.ITreeDataTableLibVocabTestResult).ToString());
            this.container.RegisterType<CustomizeEditors.Views.TestingView.TestResult.TestResultView.ITestResultView, CustomizeEditors.Views.TestResultView.TreeDataTableTestResultView>(typeof(CustomizeEditors.PresentationModels.TestResult.ITreeDataTableMatchcodeLayoutTestResult).ToString());






            // Pattern outputs for parse, identification, guess-locale and extraction each get
            // their own result class.
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodePatternParseTestResult>(typeof(BlueFusionPP.OutputNodePatternParse).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodePatternIdentificationTestResult>(typeof(BlueFusionPP.OutputNodePatternIdentification).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodePatternGuessLocaleTestResult>(typeof(BlueFusionPP.OutputNodePatternGuessLocale).ToString());
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodePatternExtractionTestResult>(typeof(BlueFusionPP.OutputNodePatternExtraction).ToString());

            // SLN view, mapped without a name.
            this.container.RegisterType<CustomizeEditors.Views.TestResultView.ISLNView, CustomizeEditors.Views.TestResultView.SLNView>();

            // Initializing pattern content view registers.
            this.container.RegisterType<CustomizeEditors.Views.TestResultView.IPatternContentView, CustomizeEditors.Views.TestResultView.PatternSLNsContentView>(typeof(CustomizeEditors.Views.TestingView.TestResult.PatternSLNsContent).ToString());
            // IPatternContentView is keyed by the names of content classes in the
            // TestingView.TestResult namespace, one view per content class.
            this.container.RegisterType<CustomizeEditors.Views.TestResultView.IPatternContentView, CustomizeEditors.Views.TestResultView.PatternNoSLNsContentView>(typeof(CustomizeEditors.Views.TestingView.TestResult.PatternNoSLNIntroContent).ToString());
            this.container.RegisterType<CustomizeEditors.Views.TestResultView.IPatternContentView, CustomizeEditors.Views.TestResultView.PatternMatchContentView>(typeof(CustomizeEditors.Views.TestingView.TestResult.PatternMatchContent).ToString());
            // The SLN compare dialog is a single unnamed mapping placed among the keyed content
            // views.
            this.container.RegisterType<CustomizeEditors.Views.TestResultView.ISLNCompareDialogView, CustomizeEditors.Views.TestResultView.SLNCompareDialogView>();
            this.container.RegisterType<CustomizeEditors.Views.TestResultView.IPatternContentView, CustomizeEditors.Views.TestResultView.PatternIdentificationIntroContentView>(typeof(CustomizeEditors.Views.TestingView.TestResult.PatternIdentificationIntroContent).ToString());
            this.container.RegisterType<CustomizeEditors.Views.TestResultView.IPatternContentView, CustomizeEditors.Views.TestResultView.PatternExtractionIntroContentView>(typeof(CustomizeEditors.Views.TestingView.TestResult.PatternExtractionIntroContent).ToString());

            // Initializing test result registers.
            this.container.RegisterType<CustomizeEditors.Views.TestingView.TestResult.TestResultView.ITestResultView, CustomizeEditors.Views.TestResultView.PatternParseTestResultView>(typeof(CustomizeEditors.PresentationModels.TestResult.IPatternParseTestResult).ToString());
            // Navigable pattern results share one view keyed by their interface.
            this.container.RegisterType<CustomizeEditors.Views.TestingView.TestResult.TestResultView.ITestResultView, CustomizeEditors.Views.TestResultView.PatternNavigableTestResultView>(typeof(CustomizeEditors.PresentationModels.TestResult.IPatternNavigableTestResult).ToString());
            // Results implementing IInvalidTestResult get their own view.
            this.container.RegisterType<CustomizeEditors.Views.TestingView.TestResult.TestResultView.ITestResultView, CustomizeEditors.Views.TestingView.TestResult.TestResultView.InvalidTestResultView>(typeof(CustomizeEditors.PresentationModels.TestResult.IInvalidTestResult).ToString());



            // Scheme multi-word transform output gets a result class distinct from the plain
            // multi-word transform result above.
            this.container.RegisterType<CustomizeEditors.PresentationModels.ITestResult, CustomizeEditors.Views.TestingView.TestResult.NodeSchemeMultiWordTransformTestResult>(typeof(BlueFusionPP.OutputNodeSchemeMultiWordTransform).ToString());
            // Its view is keyed by ISchemeMultiWordTransformTestResult, which sits in the
            // TestingView.TestResult namespace, unlike the tree and pattern result interfaces in
            // PresentationModels.TestResult.
            this.container.RegisterType<CustomizeEditors.Views.TestingView.TestResult.TestResultView.ITestResultView, CustomizeEditors.Views.TestResultView.SchemeMultiWordTransformTestResultView>(typeof(CustomizeEditors.Views.TestingView.TestResult.ISchemeMultiWordTransformTestResult).ToString());
        }

        #region Initialize properties item view.

        /// <summary>
        /// Maps the node properties presenter and its container view, then passes the same
        /// container to PropertyItemHelper.ConfigureContainer.
        /// </summary>
        private void initDefinitionEditorPropertiesView()
        {
            this.container.RegisterType<CustomizeEditors.PropertyItemControls.INodePropertiesPresenter, CustomizeEditors.PropertyItemControls.NodePropertiesPresenter>();
            this.container.RegisterType<CustomizeEditors.PropertyItemControls.IPropertyItemContainerView, CustomizeEditors.PropertyItemControls.PropertyItemContainerView>();

            // Receives this module's container, so whatever it registers ends up in the same
            // container as every other mapping made here.
            CustomizeEditors.Utils.PropertyItemHelper.ConfigureContainer(this.container);
        }

        #endregion

        #region Fields

        /// <summary>
        /// A public static string key exposed to other code; its value is the same text as the
        /// field's identifier.
        /// </summary>
        public static string InnerEventAggregator = @"InnerEventAggregator";

        /// <summary>
        /// Logger shared by all instances. In a static field initializer, GetCurrentMethod returns
        /// the type initializer, whose declaring type is this class, so the logger is named after
        /// this class's namespace.
        /// </summary>
        private readonly static FendeVel.Framework.Logging.ILog log = FendeVel.Framework.Logging.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        #endregion

    }
}
