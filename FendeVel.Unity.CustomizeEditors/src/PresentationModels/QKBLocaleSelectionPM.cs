/*
 * Root model of the locale-selection tree. It holds the selected Locale and exposes IsAnyChecked
 * and an Information prompt. Loading builds one root item for the topmost ancestor of the starting
 * locale, then checks the starting locale's item, and its subtree follows. Items call the internal
 * Locale setter and ClearSelection, so checking a new branch first clears the previous one.
 */
using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels
{
    public class QKBLocaleSelectionPM : AbstractTreeViewPM, INotifyPropertyChanged
    {
        IQKBLocale currentLocale;
        IQKBLocaleService svcLocale;

        private string typeName;
        public string Information { get; private set; }
        public string TypeName
        {
            set
            {
                // Both placeholders take the same value: TypeName "vocabulary" fills {0} and {1}
                // with that word.
                Information = string.Format("Select the languages and locales where this {0} will be available. Note that the these settings cannot be changed after the {1} has been created.", value, value);
                FirePropertyChanged("Information");
            }
        }

        public bool IsAnyChecked { get; private set; }

        private IQKBLocale locale;
        public IQKBLocale Locale
        {
            get
            {
                return locale;
            }
            // Every assignment, even of the same value, recomputes IsAnyChecked as locale != null
            // and raises its change. No notification is raised for Locale itself.
            internal set
            {
                locale = value;
                IsAnyChecked = (locale != null);
                FirePropertyChanged("IsAnyChecked");
            }
        }

        /// <summary>
        /// Unchecks the selected item's subtree with pre-clearing off, so the item does not call
        /// back into ClearSelection. It then sets Locale to null, which turns IsAnyChecked false.
        /// </summary>
        internal void ClearSelection()
        {
            if (locale != null)
            {
                QKBLocaleSelectionItemPM pm = FindPM(locale, this.RootItems);
                pm.SetLocaleChecked(false, false);
            }
            Locale = null;
        }

        #region Public Method

        /// <summary>
        /// Setting Locale first makes IsAnyChecked start true for a non-null locale. svcLocale must
        /// be assigned before any item is built, because each item's constructor asks it for an
        /// icon.
        /// </summary>
        public QKBLocaleSelectionPM(IQKBLocale locale, IQKBLocaleService svcLocale)
        {
            this.currentLocale = locale;
            this.Locale = locale;
            this.svcLocale = svcLocale;

            Refresh();
        }
        #endregion Public Method

        #region Protect Method
        /// <summary>
        /// Climbs Parent links from the starting locale to its topmost ancestor, so the whole
        /// family is shown from the top down. The starting item is then checked with pre-clearing
        /// off, so the selected Locale is not changed here.
        /// </summary>
        protected override void LoadRootItems()
        {
            this.RootItems.Clear();

            IQKBLocale rootLocale = currentLocale;
            while (rootLocale.Parent != null)
            {
                rootLocale = rootLocale.Parent;
            }
            this.RootItems.Add(new QKBLocaleSelectionItemPM(rootLocale, svcLocale, this));

            QKBLocaleSelectionItemPM item = FindPM(currentLocale, this.RootItems);
            item.SetLocaleChecked(true, false);
        }

        /// <summary>
        /// Depth-first search that matches by ID rather than by reference. Returns the first match
        /// in tree order, or null when neither the given items nor their descendants match.
        /// </summary>
        private QKBLocaleSelectionItemPM FindPM(IQKBLocale locale, IList<ITreeViewItemPM> pms)
        {
            QKBLocaleSelectionItemPM result = null;
            foreach (QKBLocaleSelectionItemPM pm in pms)
            {
                if (pm.Locale.ID == locale.ID)
                {
                    result = pm;
                }
                else
                {
                    result = FindPM(locale, pm.Children);
                }

                if (result != null)
                {
                    break;
                }
            }

            return result;
        }
        #endregion Protect Method

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void FirePropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        #endregion
    }
}
