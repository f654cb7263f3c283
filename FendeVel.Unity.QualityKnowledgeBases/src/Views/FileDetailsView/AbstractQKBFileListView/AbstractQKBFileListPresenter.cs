/*
 * Runs the shared list screen for one kind of knowledge-base file, while each subclass supplies
 * Type, TypeName and a help page. The constructor hands view and pm to the base and sets
 * pm.FileType. InitCommands builds the New, SearchUsage and Help commands, and UpdateCommand turns
 * commands on or off from the selection, lock flags and edit permission. Creating a file only
 * publishes an event. Search usage opens one usage dialog per file, tracked by mgrDialog. Deleting
 * checks usages first, asks for confirmation through a dialog when any exist, and reports back
 * only the files svcLocale actually deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.Common.Commands;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.Common.Services;
using System.Windows;
using System.Windows.Threading;
using System.Threading;
using System.IO;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.Common;
using FendeVel.Unity.QualityKnowledgeBases.Views.DefinitionListDialog;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog;
using FendeVel.Framework.Logging;
using System.Reflection;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.AbstractQKBFileListView
{
    /// <summary>
    /// Abstract presenter for QKB File Listin.
    /// </summary>
    public abstract class AbstractQKBFileListPresenter : QKBDetailSubPresenter<IQKBFileEntity>, IQKBFileDetailsPresenter
    {
        #region Prop and Var
        /// <summary>
        /// View.
        /// </summary>
        protected IQKBFileListView view;
        /// <summary>
        /// PM.
        /// </summary>
        protected QKBFileListPM pm;
        #endregion
        /// <summary>
        /// Gets or sets the new.
        /// </summary>
        /// <value>The new.</value>
        public VisualCommand New { get; private set; }
        /// <summary>
        /// Gets or sets the search usage.
        /// </summary>
        /// <value>The search usage.</value>
        public VisualCommand SearchUsage { get; private set; }
        /// <summary>
        /// Gets or sets the help.
        /// </summary>
        /// <value>The help.</value>
        public VisualCommand Help { get; private set; }

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractQKBFileListPresenter"/> class.
        /// </summary>
        /// <param name="locale">The locale.</param>
        /// <param name="svcLocale">The service locale.</param>
        /// <param name="commands">The commands.</param>
        /// <param name="container">The container.</param>
        /// <param name="aggregator">The aggregator.</param>
        /// <param name="svcIcons">The service icons.</param>
        /// <param name="svcQKBIcons">The service QKB icons.</param>
        /// <param name="svcMsg">The service MSG.</param>
        /// <param name="view">Associated view.</param>
        /// <param name="pm">Associated pm.</param>
        public AbstractQKBFileListPresenter(
            IQKBLocale locale,
            IQKBLocaleService svcLocale,
            ICommands commands,
            IUnityContainer container,
            IEventAggregator aggregator,
            IIconService svcIcons,
            IQKBIconService svcQKBIcons,
            IMessageBoxService svcMsg,
            IQKBFileListView view,
            QKBFileListPM pm)
            : base(locale, svcLocale, commands, container, aggregator, svcIcons, svcQKBIcons, svcMsg, view, pm)
        {
            this.view = view;
            this.pm = pm;
            // Type is a virtual read made while the base constructor runs, before any subclass
            // constructor body. An override must therefore return a value that does not depend on
            // its own fields, as ChopTablesPresenter does with a constant.
            this.pm.FileType = Type;
        } 
        #endregion

        #region QKBDetailSubPresenter<IQKBFileEntity> Overrides
        /// <summary>
        /// Initializes the commands.
        /// </summary>
        protected override void InitCommands()
        {
            base.InitCommands();

            // Text and tooltip are resource formats filled with TypeName. The icon is looked up by
            // Type at size "16". The command starts enabled, and UpdateCommand later ties it to
            // edit permission.
            New = new VisualCommand(ExecuteNew, 
                string.Format(Resources.CommandNewQKBFileTextFmt, TypeName), 
                svcQKBIcons.GetNewIcon(Type, "16"),
                string.Format(Resources.CommandNewQKBFileToolTipFmt, TypeName));
            New.IsEnabled = true;

            // SearchUsage is left disabled here; UpdateCommand enables it only when exactly one
            // row is selected.
            SearchUsage = new VisualCommand(ExecuteSearchUsage, 
                Resources.QKBFileListSearchUsageCommandText,
                svcIcons.GetActionIcon("Search16.png"), 
                Resources.QKBFileListSearchUsageCommandTooltip);

            Help = new VisualCommand(ExecuteHelp,
                 Common.Properties.Resources.CommandsContextHelpText,
                 svcIcons.GetActionIcon("Help16.png"),
                 Common.Properties.Resources.CommandsContextHelpText);
            Help.IsEnabled = true;
        }
        #endregion

        #region Command Executions
        private void ExecuteNew()
        {
            // Nothing is created here: the event carries the file type, the locale as Data and a
            // default name from svcLocale, and whichever subscriber handles
            // CreateInitializedEntityEvent does the creation.
            aggregator.GetEvent<CreateInitializedEntityEvent>()
                .Publish(new CreateInitializedEntityEventArgs()
                {
                    Type = Type,
                    Data = locale,
                    DefaultName = svcLocale.CreateDefaultQKBFileName(
                        locale, Type)
                });
        }

        private void ExecuteSearchUsage()
        {
            // Takes the first selected row, since UpdateCommand enables this command only for a
            // single selection.
            IListItemPM<IQKBFileEntity> item = view.SelectedItems[0] as IListItemPM<IQKBFileEntity>;
            // The dialog key joins ID and Name, so ID 7 with name Cities gives "7Cities". A dialog
            // already open for that key is brought forward instead of opening a second one.
            IManagableDialogPresenter dialog = mgrDialog.Resovle(item.Model.ID + item.Model.Name);
            if (dialog != null)
            {
                dialog.Activate();
                return;
            }
            
            UsageDialogPresenter viewPresenter = container.Resolve<UsageDialogPresenter>();
            viewPresenter.Title = string.Format(Resources.QKBFileListSearchUsageDialogTitle, item.Name);
            viewPresenter.SubTitle = string.Format(Resources.QKBFileListSearchUsageDialogText, TypeName.ToLower(),
                item.Name, item.Model.Locale);
            viewPresenter.QKBEntity = item.Model;
            viewPresenter.CanRefresh = true;
            // The owner is the window that hosts the view, so the dialog opens over it.
            viewPresenter.Owner = Window.GetWindow(view as DependencyObject);

            // Registering before Show is queued means a repeated click in the meantime finds this
            // dialog through Resovle instead of creating another.
            mgrDialog.Register(item.Model.ID + item.Model.Name, viewPresenter);
            
            // Show is deferred on the UI dispatcher at Loaded priority, so it runs after pending
            // work of higher priority.
            uiDispatcher.BeginInvoke(DispatcherPriority.Loaded, (ThreadStart)delegate()
            {
                viewPresenter.Show();
            });
        }

        private void ExecuteHelp()
        {
            // A fresh help presenter is resolved on each call; the page comes from the subclass's
            // GetHelpDoc with no help book set.
            var viewPresenter = container.Resolve<FendeVel.Framework.Views.Help.IHelpPresenter>();
            viewPresenter.Book = FendeVel.Framework.Views.Help.HelpBooks.NotSet;
            viewPresenter.File = GetHelpDoc();
            viewPresenter.Show();
        }
        #endregion

        #region UI Details Operation Actions
        /// <summary>
        /// Determines whether this instance can open the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        /// 	<c>true</c> if this instance can open the specified object; otherwise, <c>false</c>.
        /// </returns>
        protected override bool CanOpen(object obj)
        {
            // Opening needs edit permission on the knowledge base; without it a warning is shown
            // and false is returned. The obj argument is not looked at.
            if (!locale.QKB.HasPermissionToEdit)
            {
                svcMsg.Show(Window.GetWindow(View as DependencyObject),
                    Resources.OpenLibraryFileNoPermissionWarningMessage,
                    Resources.AccessDeniedDialogTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Always allows deletion; the per-file confirmation happens later in DeleteItemsImpl.
        /// </summary>
        protected override bool CanDelete(object obj)
        {
            return true;
        }

        protected override string GetDefaultDuplicateName(IQKBFileEntity model)
        {
            return svcLocale.CreateDefaultCopyName(model);
        }

        protected override void DuplicateImpl(IQKBFileEntity model, string name)
        {
            // The wait cursor covers the service call and is disposed even if Duplicate throws.
            using (new WaitCursor())
            {
                svcLocale.Duplicate(model, name);
            }
        }

        /// <summary>
        /// Rename file in system and rename model object.
        /// </summary>
        protected override bool RenameImpl(IListItemPM<IQKBFileEntity> entityPM, string newName)
        {
            // Only the model's Name is changed and saved; true is returned whenever Save does not
            // throw.
            entityPM.Model.Name = newName;
            entityPM.Model.Save();

            return true;
        }

        protected override IEnumerable<string> GetExistNames(IQKBFileEntity entity)
        {
            // The entity argument is ignored; the names are those of every file in pm.Files.
            return pm.Files.Select(item => item.Name);
        }

        /// <summary>
        /// Confirm and delete specified items.
        /// </summary>
        /// <returns>Deleted file list.</returns>
        protected override IList<IQKBEntity> DeleteItemsImpl(IList<IQKBFileEntity> removedList)
        {
            // Each file is confirmed and deleted on its own. Files the user declines, or that
            // svcLocale.Delete reports as not deleted, stay out of the result. An empty input
            // gives an empty list.
            IList<IQKBEntity> result = new List<IQKBEntity>();
            foreach (var item in removedList)
            {
                if (ConfirmDelete(item))
                {
                    if(svcLocale.Delete(item))
                    {
                        result.Add(item);
                    }
                }
            }
            return result;
        }

        bool ConfirmDelete(IQKBFileEntity file)
        {
            // FindUsage runs under a wait cursor.
            IList<Usage> usages = null;
            using (new WaitCursor())
            {
                usages = svcLocale.FindUsage(file);
            }

            // With null or no usages the file is deleted without a prompt. Otherwise the dialog
            // lists the usages, and its Show result decides.
            if (null != usages && usages.Count > 0)
            {
                var dialog = container.Resolve<IDefinitionListDialogPresenter>();
                dialog.OKText = Resources.DeleteFileConfirmDialogOKText;
                dialog.Width = 400;
                dialog.Height = 450;
                dialog.Title = Resources.DeleteQKBFileConfirmDialogTitle;
                // The label names the file and its physical file name, which is empty when no file
                // exists on disk.
                dialog.Label = string.Format(
                    Resources.DeleteQKBFileConfirmDialogMsgFmt, 
                    file.Name, GetPhysicalName(file));
                dialog.Items = usages;
                return dialog.Show();
            }

            return true;
        }

        /// <summary>
        /// Returns the name part of FilePath, so a path ending in cities.chp gives "cities.chp". It
        /// returns an empty string for a null file, an empty path or a file that does not exist.
        /// </summary>
        private string GetPhysicalName(IQKBFileEntity file)
        {
            if (null!= file && !string.IsNullOrEmpty(file.FilePath))
            {
                FileInfo info = new FileInfo(file.FilePath);
                if (info.Exists)
                {
                    return info.Name;
                }
            }

            return string.Empty;
        }
        #endregion

        #region Override Methods
        protected override void UpdateCommand()
        {
            base.UpdateCommand();

            ((VisualCommand)New).IsEnabled = locale.QKB.HasPermissionToEdit;

            // Despite its name, singleOpened is true for any non-empty selection, not just one
            // row.
            bool singleOpened = view.SelectedItems.Count > 0;

            ((VisualCommand)Open).IsEnabled = singleOpened;
            // With nothing selected, Delete, Duplicate and Rename stay disabled by the base call,
            // and SearchUsage is disabled here.
            ((VisualCommand)SearchUsage).IsEnabled = false;
            if (singleOpened)
            {
                // Any locked row blocks Delete, Duplicate and Rename. For example, two unlocked
                // rows with edit permission enable Delete, but leave Duplicate, Rename and
                // SearchUsage off.
                var single = view.SelectedItems.Count == 1;
                bool locked = false;
                foreach (var obj in view.SelectedItems)
                {
                    if ((obj as IListItemPM<IQKBFileEntity>).Model.IsLocked)
                    {
                        locked = true;
                        break;
                    }
                }

                ((VisualCommand)Delete).IsEnabled = !locked && locale.QKB.HasPermissionToEdit;
                ((VisualCommand)Duplicate).IsEnabled = !locked & single && locale.QKB.HasPermissionToEdit;
                ((VisualCommand)Rename).IsEnabled = single && !locked && locale.QKB.HasPermissionToEdit;
                ((VisualCommand)SearchUsage).IsEnabled = single;
            }
        }
        #endregion

        #region Over Methods
        /// <summary>
        /// Returns the help page file for the subclass's file type.
        /// </summary>
        protected abstract string GetHelpDoc();
        #endregion

        #region Prop Override
        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <value>The name of the type.</value>
        public abstract string TypeName { get; } 
        #endregion

        /// <summary>
        /// Logger object for logging.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
    }
}
