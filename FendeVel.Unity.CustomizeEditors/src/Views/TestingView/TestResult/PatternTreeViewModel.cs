/*
 * Turns a map of pattern content into a tree at most two levels deep. PatternTreeViewPM makes each
 * dictionary key a root item, gives that root the key's value list as its children, and expands
 * every root at once. Child items get no list of their own, so they are always leaves. Each item
 * shows its content's NameTemplate as its name.
 */
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.PresentationModels.Tree;
using System.Collections.Generic;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    public class PatternTreeViewPM : AbstractTreeViewPM, INotifyPropertyChanged
    {
        /// <summary>
        /// Each key is a root's content and its value is that root's children; a null or empty
        /// value gives a root with no children.
        /// </summary>
        private Dictionary<IPatternContent, IList<IPatternContent>> patternRootContent;

        public PatternTreeViewPM(Dictionary<IPatternContent, IList<IPatternContent>> patternRootContent)
        {
            this.patternRootContent = patternRootContent;
            RootItems.Clear();
            LoadRootItems();
        }

       

        protected override void LoadRootItems()
        {
            // Roots are added in the dictionary's enumeration order.
            foreach (var content in patternRootContent)
            {
                ITreeViewItemPM item = new PatternTreeViewItemPM(this, content.Key, null, content.Value);
                RootItems.Add(item);
                item.ExpandAndWait();
            }
        }

        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }

    public class PatternTreeViewItemPM : AbstractTreeViewItemPM<IPatternContent>
    {
        private IList<IPatternContent> childrenContent;

        public IPatternContent Content
        {
            get;
            private set;
        }

        public IList<KeyValuePair<string, Objects.WordRunStatus>> RunsText
        {
            get;
            private set;
        }

        public PatternTreeViewItemPM(ITreeViewPM treeModel, IPatternContent content, ITreeViewItemPM parent, IList<IPatternContent> childrenContent)
        : base(treeModel, parent, true)
        {
            TreeModel.Sorter = null;
            Content = content;
            this.childrenContent = childrenContent;

            // Run texts are copied only when present and non-empty; otherwise RunsText stays null.
            if (Content.RunsText != null && Content.RunsText.Count > 0)
            {
                RunsText = Content.RunsText;
            }

            Name = Content.NameTemplate;

            IsEditable = true;
        }

        protected override bool AllowsChildren()
        {
            return childrenContent != null && childrenContent.Count > 0;
        }

        protected override IEnumerable<IPatternContent> LoadChildren()
        {
            return childrenContent;
        }

        protected override ITreeViewItemPM CreateChildPM(IPatternContent child)
        {
            // Children are built with a null list, so AllowsChildren is false for them and the
            // tree stops at two levels.
            return new PatternTreeViewItemPM(TreeModel, child, this, null);
        }
    }
}
