/*
 * Tree item for one locale in the locale-selection tree. Its check state is kept in step with the
 * owning tree's single selected Locale. Child items are built from the locale's ChildrenLocale
 * through CreateChildPM, and each shares the same service and tree model. SetLocaleChecked updates
 * the tree's selection when a change starts at this item, then pushes the new state down to its
 * children, so a checked locale shows its subtree checked.
 */
using System.Collections.Generic;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.Common.PresentationModels.Tree;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels
{
    public class QKBLocaleSelectionItemPM : AbstractTreeViewItemPM<IQKBLocale>
    {
        /// <summary>
        /// Null if the tree model is not a QKBLocaleSelectionPM.
        /// </summary>
        private QKBLocaleSelectionPM TreePM
        {
            get
            {
                return this.TreeModel as QKBLocaleSelectionPM;
            }
        }

        #region Fileds
        private bool isSelected;
        private IQKBLocaleService svcLocale;
        #endregion

        #region Properties
        /// <summary>
        /// Reads true only when the item is selected and its locale is licensed, so an unlicensed
        /// locale displays unchecked even inside a checked branch. Writing goes through
        /// SetLocaleChecked with pre-clearing on, the path that also updates the tree's selected
        /// Locale.
        /// </summary>
        public bool IsLocaleChecked
        {
            get { return isSelected && IsEditable; }
            set
            {
                SetLocaleChecked(value, true);
            }
        }

        public IQKBLocale Locale { get; private set; }

        public bool IsEditable { get { return this.Locale.IsLicensed; } }
        #endregion

        #region Constructor
        public QKBLocaleSelectionItemPM(IQKBLocale locale, IQKBLocaleService svcLocale, ITreeViewPM treeModel)
            : base(treeModel, null, false)
        {
            this.Locale = locale;
            this.svcLocale = svcLocale;
            this.Icon = this.svcLocale.GetLocaleIcon(this.Locale);
            this.Name = Locale.Name;

            this.isSelected = false;
            this.IsExpanded = true;
        }
        #endregion

        #region Implement AbstractTreeViewItemPM
        protected override bool AllowsChildren()
        {
            return Locale.ChildrenLocale.Count != 0;
        }

        protected override IEnumerable<IQKBLocale> LoadChildren()
        {
            return Locale.ChildrenLocale;
        }

        protected override ITreeViewItemPM CreateChildPM(IQKBLocale child)
        {
            return new QKBLocaleSelectionItemPM(child, svcLocale, TreeModel);
        }
        #endregion

        #region Internal method
        /// <summary>
        /// needPreClearSelection is true for a change that starts at this item and false for
        /// cascaded changes and ClearSelection. Only the starting item touches the tree's selected
        /// Locale.
        /// </summary>
        internal void SetLocaleChecked(bool value, bool needPreClearSelection)
        {
            if (isSelected != value)
            {
                if (needPreClearSelection)
                {
                    // Checking replaces any existing selection: ClearSelection first unchecks the
                    // previously selected branch, then this locale becomes the tree's Locale.
                    if (value)
                    {
                        if (this.TreePM.Locale != null)
                        {
                            this.TreePM.ClearSelection();
                        }
                        this.TreePM.Locale = this.Locale;
                    }
                    else
                    {
                        if (this.TreePM.Locale == this.Locale)
                        {
                            this.TreePM.ClearSelection();
                        }
                        else
                        {
                            // Walks from this locale up through Parent, comparing each locale to
                            // the tree's Locale by reference. Unchecking any node inside the
                            // selected branch clears the whole selection. For example, with a
                            // parent selected, unchecking one of its children finds the parent on
                            // the second step. Unchecking a node outside that branch leaves the
                            // selection alone and only unchecks this node's subtree.
                            bool isAncestor = false;
                            IQKBLocale parent = this.Locale;
                            while (parent != null)
                            {
                                if (this.TreePM.Locale == parent)
                                {
                                    isAncestor = true;
                                    break;
                                }

                                parent = parent.Parent;
                            }

                            if (isAncestor)
                            {
                                this.TreePM.ClearSelection();
                            }
                        }
                    }
                }

                isSelected = value;
                // Cascades with pre-clearing off, so children follow this item without touching
                // the tree's selection. Each child is cast to QKBLocaleSelectionItemPM, the type
                // CreateChildPM builds.
                foreach (ITreeViewItemPM child in this.Children)
                {
                    (child as QKBLocaleSelectionItemPM).SetLocaleChecked(isSelected, false);
                }

                OnPropertyChanged("IsLocaleChecked");
            }
        }
        #endregion
    }
}
