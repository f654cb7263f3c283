/*
 * Runs the wizard page where the user checks the repository items to import. The constructor gives
 * the tree a filter that hides items whose type is one of four names. OnNextFrom rejects an empty
 * selection. Otherwise it flattens the checked items into a list of non-folder entities stored on
 * the wizard's ImportFromRepositoryService. The flattening follows loaded tree items when a folder
 * is expanded and asks the folder service for the contents when it is collapsed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Services;
using Microsoft.Practices.Unity;


namespace FendeVel.Unity.IntegrationServers.Views.ImportWizard
{
    public class ImportTreePagePresenter : AbstractWizardPagePresenter, INotifyPropertyChanged
    {
        // Fields //

        private ImportTreePageView _view;
        private ITransportWizardPresenter _wizard;
        private IMessageBoxService _msgSvc;
        private IFoldersService _folderSvc;
        private IUnityContainer _container;


        // Constructors //
        public ImportTreePagePresenter(IUnityContainer container, ImportTreePageView view,
            ITransportWizardPresenter wizard, ImportTreePM treeModel, IFoldersService folderSvc, IMessageBoxService msgSvc)
        {
            View = _view = view;
            _view.Model = this;
            _container = container;
            _wizard = wizard;
            _msgSvc = msgSvc;
            _folderSvc = folderSvc;
            Title = Resources.ImportTreePagePresenterTitle;

            // Set the content filter for the tree to apply to all root nodes.
            treeModel.Filter = TreeFilter;
            ImportTreeModel = treeModel;
        }


        // Properties //
        public ImportTreePM ImportTreeModel { get; private set; }


        // Methods //
        private bool TreeFilter<T>(T obj)
        {
            // Anything that isn't a NavigableRepositoryEntityPM, null included, is hidden.
            var entityPM = obj as NavigableRepositoryEntityPM;

            // Return all non-null content that are folders or unsupported file types.
            return entityPM != null &&
                (
                    entityPM.Entity.Type != "DataExploration"
                    && entityPM.Entity.Type != "Task"
                    && entityPM.Entity.Type != "ProfileJob"
                    && entityPM.Entity.Type != "Rule"
                );
        }


        // Actions //
        public override bool OnNextFrom()
        {
            // Only the roots are tested here. Nothing counts as selected when every root's
            // IsChecked is exactly false; a root in any other state counts as a selection.
            if (ImportTreeModel.RootItems.All(item => ((ImportTreeViewItemPM)item).IsChecked == false))
            {
                _msgSvc.Show(
                    Window.GetWindow(_view),
                    Resources.ImportTreePagePresenterSelectionError,
                    Resources.ImportErrorDialogTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                    
                
                return false;
            }

            // The wait cursor covers the walk, which may query the folder service for the contents
            // of collapsed folders.
            using (new WaitCursor())
            {
                ((ImportFromRepositoryService)_wizard.TransportService).Entities
                    = GetRepositoryEntities(ImportTreeModel.RootItems.Cast<ImportTreeViewItemPM>().ToArray());
            }

            return true;
        }

        private IList<IRepositoryEntity> GetRepositoryEntities(ImportTreeViewItemPM[] items)
        {
            var entities = new List<IRepositoryEntity>();

            foreach (ImportTreeViewItemPM itemVM in items)
            {
                // Every item whose IsChecked is not false is taken, so any value other than false
                // leads into the branch below.
                if (itemVM.IsChecked != false)
                {
                    if (itemVM.IsFolder)
                    {
                        // An expanded folder has loaded child items that carry their own checks,
                        // so recursion follows those items. A collapsed folder's contents are
                        // taken in full from the folder service. For example, a checked, collapsed
                        // folder holding one file and a subfolder with two files yields all three
                        // files.
                        if (itemVM.IsExpanded)
                        {
                            entities.AddRange(GetRepositoryEntities(itemVM.GetChildren()));
                        }
                        else
                        {
                            entities.AddRange(GetRepositoryEntities(_folderSvc.GetChildren(itemVM.Entity)));
                        }
                    }
                    else
                    {
                        entities.Add(itemVM.Entity);
                    }
                }
            }

            return entities;
        }

        /// <summary>
        /// Handles folder contents that have no tree items. Every entity is kept, except that an
        /// entity of type Folder is replaced by its descendants, so folders themselves never appear
        /// in the result.
        /// </summary>
        private IList<IRepositoryEntity> GetRepositoryEntities(IList<IRepositoryEntity> items)
        {
            var entities = new List<IRepositoryEntity>();

            foreach (IRepositoryEntity item in items)
            {
                if (item.Type == "Folder")
                {
                    entities.AddRange(GetRepositoryEntities(_folderSvc.GetChildren(item)));
                }
                else
                {
                    entities.Add(item);
                }
            }

            return entities;
        }


        // Events //
        public override void OnHelp()
        {
            var presenter = _container.Resolve<IHelpPresenter>();
            presenter.File = "dis_ui_imp_rep_items.html";
            presenter.Show();
        }


        // INotifyPropertyChanged Implementation //
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
