/*
 * A tree node for one knowledge base whose children, one per locale, load when the node is
 * expanded. LoadChildren checks that the knowledge base exists on disk and can be read before
 * asking the locale service for its locales, and CreateChildPM wraps each locale in a
 * QKBLocaleItemPM. The node also answers FindInAdminTreeEvent by searching down the tree,
 * populating nodes as it goes, and selecting the matching locale. As a closing voter it offers to
 * save a dirty open knowledge base and then unloads it. The constructor registers the voter and
 * the event subscription, and Dispose removes both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBPortletsView;
using p = FendeVel.Unity.QualityKnowledgeBases.Properties.Resources;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Miscellaneous.ApplicationClosingVoter;

namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
    public class QKBItemPM : AbstractTreeViewItemPM<IQKBLocale>, IViewPresenterProvider, IDisposable, IApplicationClosingVoter
    {
        private IUnityContainer container;
        private IEventAggregator aggregator;
        private IQKBIconService iconSvc;
        private IQKBLocaleService svcQKBLocale;
        private IQKBAdminService svcQKBAdmin;
        private IMessageBoxService svcMessage;
        private Dispatcher uiDispatcher;
        private IDMSQKB qkb;

        public QKBItemPM(IUnityContainer container,
            IEventAggregator aggregator, IQKBIconService iconSvc, IQKBLocaleService svcQKBLocale, IQKBAdminService svcQKBAdmin,
            ITreeViewPM treeModel, ITreeViewItemPM parent, IDMSQKB child)
            : base(treeModel, parent, true)
        {
            this.container = container;
            this.aggregator = aggregator;
            this.iconSvc = iconSvc;
            this.svcQKBLocale = svcQKBLocale;
            this.svcQKBAdmin = svcQKBAdmin;
            // Captures the dispatcher of the constructing thread; FindInQKB posts its search to
            // it, so the node should be built on the UI thread.
            this.uiDispatcher = Dispatcher.CurrentDispatcher;
            this.svcMessage = this.container.Resolve<IMessageBoxService>();
            this.qkb = child;
            this.container.Resolve<IApplicationClosingVoterManager>().RegisterVoter(this);
            this.aggregator.GetEvent<FindInAdminTreeEvent>().Subscribe(FindInQKB, ThreadOption.UIThread);
            // Sets the name and icon at once, so the node shows correctly before any expansion.
            UpdateFromModel();
        }

        void FindInQKB(object entity)
        {
            // Ignores anything that is not a locale, and locales of another knowledge base,
            // compared by ID.
            if (!(entity is IQKBLocale)) return;
            if ((entity as IQKBLocale).QKB.ID != this.QKB.ID) return;
            uiDispatcher.BeginInvoke(DispatcherPriority.Render, (ThreadStart)delegate
            {
                QKBLocaleItemPM item = FindItem(entity as IQKBLocale, this);
                if (item != null)
                {
                    this.IsExpanded = true;
                    // Setting false first means the final assignment is always a change from
                    // false, even when the item was already selected.
                    item.IsSelected = false;
                    item.IsSelected = true;
                }
            });
        }
        /// <summary>
        /// Depth-first search: populates the node with ExpandAndWait when needed, checks its direct
        /// children for a locale item with the same ID, then recurses into each child. A branch
        /// without a match gets its earlier IsExpanded back, while the path to a match is left as
        /// it is.
        /// </summary>
        QKBLocaleItemPM FindItem(IQKBLocale locale, ITreeViewItemPM item)
        {
            QKBLocaleItemPM result = null;
            bool isExpanded = false;
            if (item != null)
            {
                isExpanded = item.IsExpanded;
                if (!item.IsPopulated)
                    item.ExpandAndWait();
            }
            if (item.Children != null && item.Children.Count > 0)
            {
                // SingleOrDefault throws if two children carry the same locale ID.
                result = item.Children.SingleOrDefault(child => { return child is QKBLocaleItemPM && (child as QKBLocaleItemPM).Locale.ID == locale.ID; }) as QKBLocaleItemPM;
                if (result != null)
                {
                    return result;
                }
                foreach (ITreeViewItemPM child in item.Children)
                {
                    result = FindItem(locale, child);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            item.IsExpanded = isExpanded;
            return null;
        }

        public IDMSQKB QKB
        {
            get { return qkb; }
        }

        /// <summary>
        /// Hides the base property, so expanding also selects the node, and collapsing leaves the
        /// selection alone. This only applies through a QKBItemPM-typed reference; FindItem sets
        /// IsExpanded through ITreeViewItemPM and gets the base behaviour.
        /// </summary>
        public new bool IsExpanded
        {
            get { return base.IsExpanded; }
            set
            {
                if (base.IsExpanded != value)
                {
                    if (value)
                    {
                        base.IsExpanded = true;
                        base.IsSelected = true;
                    }
                    else
                    {
                        base.IsExpanded = false;
                    }
                }
            }
        }

        protected override bool AllowsChildren()
        {
            return true;
        }

        protected override IEnumerable<IQKBLocale> LoadChildren()
        {
            // Checks existence first, then refreshes the permission flag so HasPermissionToRead is
            // current before it is read.
            if (!svcQKBAdmin.ExistsOnDisk(QKB))
                throw new FileNotFoundException(string.Format(FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.QualityKnowledgeBaseCommandsOpenUnexistedQKBPromtMsgFmt, QKB.Name));
            svcQKBAdmin.RefreshHasPermissionToRead(QKB);
            if (!QKB.HasPermissionToRead)
                throw new Exception(FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.ExpandQKBNoPermissionWarningMessage);
            return svcQKBLocale.LoadLocales(QKB);
        }

        protected override ITreeViewItemPM CreateChildPM(IQKBLocale child)
        {
            QKBLocaleItemPM pm = new QKBLocaleItemPM(this.container, TreeModel, this);
            pm.Locale = child;
            return pm;
        }

        public override int GetHashCode()
        {
            // Hash and equality both use QKB.ID, so two nodes for the same knowledge base compare
            // equal.
            return QKB.ID.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is QKBItemPM
                && (obj as QKBItemPM).QKB.ID == this.QKB.ID;
        }

        public override string ToString()
        {
            if (this.QKB != null)
            {
                return string.Format("{0},{1}", this.QKB.Name, this.QKB.IsReadOnly);
            }
            else
            {
                return base.ToString();
            }
        }

        public IViewPresenter ViewPresenter
        {
            get
            {
                // Each read resolves a presenter from the container and points it at this
                // knowledge base.
                var presenter = container.Resolve<IQKBPortletsPresenter>();
                presenter.QKBEntity = QKB;
                return presenter;
            }
        }

        public void UpdateFromModel()
        {
            // For example, "Base" is shown as "Base*" only when it is the locale service's current
            // knowledge base and that one is dirty.
            bool isDirty = svcQKBLocale.CurrentQKB != null && svcQKBLocale.CurrentQKB.ID == qkb.ID && svcQKBLocale.IsCurrentQKBDirty;
            this.Name = qkb.Name + (isDirty ? "*" : string.Empty);
            this.Icon = iconSvc.GetQKBIcon(qkb, false);
        }

        public void Dispose()
        {
            container.Resolve<IApplicationClosingVoterManager>().UnregisterVoter(this);
            aggregator.GetEvent<FindInAdminTreeEvent>().Unsubscribe(FindInQKB);
        }

        /// <summary>
        /// Returns false to veto closing. Yes publishes PreviewQKBSavedEvent, and any subscriber
        /// that sets Cancel stops both the save and the close. No skips saving, and Cancel vetoes.
        /// </summary>
        public bool CanApplicationClose()
        {
            if (svcQKBLocale.IsOpened(QKB))
            {
                if (svcQKBLocale.IsCurrentQKBDirty)
                {
                    var result = svcMessage.Show(string.Format(p.QualityKnowledgeBaseCommandsUnloadDirtyQKBPromptMsgFmt, QKB.Name),
                         p.QualityKnowledgeBaseCommandsUnloadQKBPromptTitle,
                         MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);
                    if (result == MessageBoxResult.Yes)
                    {
                        CancelEventArgs args = new CancelEventArgs();
                        aggregator.GetEvent<PreviewQKBSavedEvent>().Publish(
                            new KeyValuePair<IDMSQKB, CancelEventArgs>(svcQKBLocale.CurrentQKB, args));
                        if (args.Cancel)
                        {
                            return false;
                        }
                        else
                        {
                            using (new WaitCursor())
                            {
                                svcQKBLocale.Save();
                            }
                        }
                    }
                    else if (result == MessageBoxResult.Cancel)
                    {
                        return false;
                    }
                }
                // Reached after a save, after No, or when nothing was dirty; the open knowledge
                // base is unloaded before closing is allowed.
                svcQKBLocale.UnloadQKB();
            }
            return true;
        }
    }
}
