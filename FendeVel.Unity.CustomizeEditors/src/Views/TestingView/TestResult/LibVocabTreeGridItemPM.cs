/*
 * A row model for a two-level tree grid built around one WordVocabStructInfo. A row created with a
 * children list is a parent row: it shows only the word in Name, and it can expand when the list
 * is not empty. A row created with null children is a leaf row. It leaves Name blank and exposes
 * the category, likelihood, gender, fuzzy and affected values. Leaf rows come from CreateChildPM,
 * which builds each one with null children.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.Common.PresentationModels.TreeGrid;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    public class LibVocabTreeGridItemPM : AbstractTreeGridItemPM<WordVocabStructInfo>
    {
        WordVocabStructInfo model;
        /// <summary>
        /// Acts as the row-kind flag: a non-null list (even an empty one) marks a parent row, and
        /// null marks a leaf row.
        /// </summary>
        IList<WordVocabStructInfo> children;

        /// <summary>
        /// <see cref="WordVocabStructInfo"/>
        /// </summary>
        public LibVocabTreeGridItemPM(WordVocabStructInfo model, IList<WordVocabStructInfo> children)
            : base(null)
        {
            this.model = model;
            this.children = children;

            // An empty list still makes a parent row with a Name, but IsExpandable stays false, so
            // no expander is offered.
            IsExpandable = (this.children != null && this.children.Count != 0);
        }

        public override string Name
        {
            get
            {
                // Leaf rows return an empty name, so the word text appears once on the parent and
                // not again on every category row beneath it.
                if (children == null)
                    return "";

                return model.Word;
            }
        }

        public string Category
        {
            get
            {
                // Parent rows leave this column and the following ones blank, because their model
                // carries only the word text.
                if (children == null)
                    return model.Category;

                return "";
            }
        }
        public string CategoryDescription
        {
            get
            {   
                if (children == null)
                {
                    return model.CategoryDescription;
                }
                return "";
            }
        }

        public string Likelihood
        {
            get
            {
                if (children == null)
                    return model.Likelihood;

                return "";
            }
        }

        public string GenderDescription
        {
            get
            {
                if (children == null)
                    return model.GenderDescription;

                return "";
            }
        }

        public string Fuzzy
        {
            get
            {
                if (children == null)
                    return model.Fuzzy;

                return "";
            }
        }

        public bool IsAffected
        {
            get
            {
                if (children == null)
                    return model.IsAffected;

                // Parent rows never report as affected, so any highlighting applies only to
                // individual category rows.
                return false;
            }
        }

        protected override IList<WordVocabStructInfo> LoadChildren()
        {
            // Returns the list given to the constructor, which is null for leaf rows.
            return children;
        }

        protected override ITreeGridItemPM CreateChildPM(WordVocabStructInfo child)
        {
            // Passing null makes the new row a leaf, so it is not expandable and shows the
            // category columns instead of the name.
            return new LibVocabTreeGridItemPM(child, null);
        }
    }
}
