/*
 * Builds a tree of solution rules for a test result. Each node wraps an output rule, takes its
 * name from the rule's category and substring, and takes its tooltip from that category's
 * description and its icon and priority text from the rule's priority. A rule with no
 * subcategories is a leaf: it gets a triangle icon and a Likelihood tooltip and allows no
 * children. Children load through LoadChildren, which wraps each child rule in a SolutionItemPM,
 * and CreateChildPM, which turns that wrapper into a node sharing the parent's icon service, tree
 * model and category list.
 */
using System.Collections.Generic;
using System.Windows.Media;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.Common.PresentationModels.Tree;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// Child item passed from LoadChildren to CreateChildPM. It carries either a rule or a category
    /// index, and the value not set keeps its default of null or 0.
    /// </summary>
    public class SolutionItemPM
    {
        public OutputSolutionRule Rule { get; private set; }
        public int IndexOfCategory
        {
            get;
            private set;
        }
        public SolutionItemPM(OutputSolutionRule rule)
        {
            Rule = rule;
        }

        /// <summary>
        /// Sets only IndexOfCategory, so Rule stays null.
        /// </summary>
        public SolutionItemPM(int indexOfCategory)
            : base()
        {
            IndexOfCategory = indexOfCategory;
        }
    }

    public class SolutionTreeViewItemPM : SolutionTreeViewItemBasePM<SolutionItemPM>
    {
        /// <summary>
        /// The rule this node shows. Its subcategory count decides leaf status, and its priority
        /// decides the icon and tooltip.
        /// </summary>
        private OutputSolutionRule rule;

        public SolutionTreeViewItemPM(ICustomizeIconService svcIcon, ITreeViewPM treeModel, OutputSolutionRule rule, string subCategory, string subString, IList<AbbrevDescInfo> AllCategories, ITreeViewItemPM parent)
            : base(svcIcon, treeModel, subCategory, subString, AllCategories, parent)
        {
            this.rule = rule;
            // Leaf rules present the priority as a likelihood. An unrecognised priority makes
            // GetStringByPriority return null, so the text ends right after the colon.
            this.TooltipForPrority = IsLeafNode(this.rule)
                ? string.Format("Likelihood: {0}", this.GetStringByPriority(this.rule.GetPriority()))
                : string.Format("Prority: {0}", this.GetStringByPriority(this.rule.GetPriority()));
            this.IsEditable = true;

            // Leaves use the triangle icon set and other nodes the plain one; an unrecognised
            // priority leaves the icon null.
            this.Icon = IsLeafNode(this.rule) ? GetIconForLeafNodeByPriority(this.rule.GetPriority()) : GetIconByPriority(this.rule.GetPriority());

        }

        /// <summary>
        /// Leaves report that they allow no children, so nothing can be expanded under them.
        /// </summary>
        protected override bool AllowsChildren()
        {
            return !IsLeafNode(rule);
        }

        private bool IsLeafNode(OutputSolutionRule rule)
        {
            return rule.GetSubCategories().Count == 0;
        }

        /// <summary>
        /// Each rule from Children() becomes one SolutionItemPM, in the order Children() returns
        /// them.
        /// </summary>
        protected override IEnumerable<SolutionItemPM> LoadChildren()
        {
            var list = new List<SolutionItemPM>();
            var subCategories = rule.GetSubCategories();
            var children = rule.Children();
            foreach (var c in children)
            {
                list.Add(new SolutionItemPM(c));
            }

            return list;
        }

        /// <summary>
        /// The child's name and tooltip come from its own rule's category and substring, looked up
        /// in the same category list.
        /// </summary>
        protected override ITreeViewItemPM CreateChildPM(SolutionItemPM child)
        {
            var subCategory = child.Rule.GetCategory();
            var subString = child.Rule.GetSubString();
            return new SolutionTreeViewItemPM(svcIcon, TreeModel, child.Rule, subCategory, subString, AllCategories, this);
        }

        /// <summary>
        /// Two nodes are equal when their names match and either both have no rule or both rules
        /// share the same priority and the same leaf status. Leaf status is compared through the
        /// other node's AllowsChildren and this node's subcategory count; the two agree because
        /// AllowsChildren is true exactly when the subcategory list is not empty.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;
            if (obj != null && obj is SolutionTreeViewItemPM)
            {
                SolutionTreeViewItemPM item = obj as SolutionTreeViewItemPM;

                if (item.Name == this.Name)
                {
                    if ((item.rule == null && this.rule == null)
                        || (item.rule != null && this.rule != null && item.rule.GetPriority() == this.rule.GetPriority()
                        && ((item.AllowsChildren() && this.rule.GetSubCategories().Count > 0) || (!item.AllowsChildren() && this.rule.GetSubCategories().Count == 0))))
                    {
                        result = true;
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Shared base for solution tree nodes. It stores the icon service and category list, builds
    /// the node name and tooltip, and maps priority and likelihood levels to icons and display
    /// text.
    /// </summary>
    public abstract class SolutionTreeViewItemBasePM<T> : AbstractTreeViewItemPM<T>
    {
        protected ICustomizeIconService svcIcon;
        protected ImageSource icon;
        protected IList<AbbrevDescInfo> AllCategories;

        public string Tooltip { get; protected set; }

        public string TooltipForPrority { get; protected set; }

        public SolutionTreeViewItemBasePM(ICustomizeIconService svcIcon, ITreeViewPM treeModel, string subCategory, string subString, IList<AbbrevDescInfo> AllCategories, ITreeViewItemPM parent)
            : base(treeModel, parent, true)
        {
            this.svcIcon = svcIcon;
            TreeModel.Sorter = null;
            // The resource format receives the subcategory first and the substring second.
            Name = string.Format(Resources.DefinitionSolutionTreeNodeFmt, subCategory, subString);

            this.AllCategories = AllCategories;
            // The first category whose abbreviation equals subCategory supplies the tooltip; if
            // none matches, Tooltip stays null.
            foreach (AbbrevDescInfo item in this.AllCategories)
            {
                if (item.Abbreviation == subCategory)
                {
                    Tooltip = item.Description;
                    break;
                }
            }
            IsEditable = true;
        }

        /// <summary>
        /// Five priority levels map to five colour icons, from red for very high down to white for
        /// very low; any other value gives null.
        /// </summary>
        protected ImageSource GetIconByPriority(Priority priority)
        {
            switch (priority)
            {
                case Priority.priorityVery_High:
                    return svcIcon.GetIcon("StatusColorRed16.png");
                case Priority.priorityHigh:
                    return svcIcon.GetIcon("StatusColorOrange16.png");
                case Priority.priorityMedium:
                    return svcIcon.GetIcon("StatusColorYellow16.png");
                case Priority.priorityLow:
                    return svcIcon.GetIcon("StatusColorGray16.png");
                case Priority.priorityVery_Low:
                    return svcIcon.GetIcon("StatusColorWhite16.png");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Uses the same colour scale as GetIconByPriority but with the triangle variants used for
        /// leaf nodes.
        /// </summary>
        protected ImageSource GetIconForLeafNodeByPriority(Priority priority)
        {
            switch (priority)
            {
                case Priority.priorityVery_High:
                    return svcIcon.GetIcon("StatusColorTriangleRed16.png");
                case Priority.priorityHigh:
                    return svcIcon.GetIcon("StatusColorTriangleOrange16.png");
                case Priority.priorityMedium:
                    return svcIcon.GetIcon("StatusColorTriangleYellow16.png");
                case Priority.priorityLow:
                    return svcIcon.GetIcon("StatusColorTriangleGray16.png");
                case Priority.priorityVery_Low:
                    return svcIcon.GetIcon("StatusColorTriangleWhite16.png");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps the five likelihood levels to the same triangle icons as the matching priority
        /// levels, so equal levels look the same.
        /// </summary>
        protected ImageSource GetIconForLeafNodeByLikelihood(Likelihood likelihood)
        {
            switch (likelihood)
            {
                case Likelihood.Very_High:
                    return svcIcon.GetIcon("StatusColorTriangleRed16.png");
                case Likelihood.High:
                    return svcIcon.GetIcon("StatusColorTriangleOrange16.png");
                case Likelihood.Medium:
                    return svcIcon.GetIcon("StatusColorTriangleYellow16.png");
                case Likelihood.Low:
                    return svcIcon.GetIcon("StatusColorTriangleGray16.png");
                case Likelihood.Very_Low:
                    return svcIcon.GetIcon("StatusColorTriangleWhite16.png");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Display text for the tooltips; values outside the five levels give null.
        /// </summary>
        protected string GetStringByPriority(Priority priority)
        {
            switch (priority)
            {
                case Priority.priorityVery_High:
                    return "Very high";
                case Priority.priorityHigh:
                    return "High";
                case Priority.priorityMedium:
                    return "Medium";
                case Priority.priorityLow:
                    return "Low";
                case Priority.priorityVery_Low:
                    return "Very low";
                default:
                    return null;
            }
        }
    }
}
