/*
 * Builds a one-node tree for a single pattern match. MatchTreePM resolves the icon service from
 * the container, stores the match data and, in its constructor, creates one MatchTreeViewItemPM
 * root and expands it. The item takes its icon and tooltip from the match's likelihood and never
 * has children, so the tree is always exactly one node deep.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Services;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    /// <summary>
    /// Tree model whose only root is the match item; every field is set in the constructor before
    /// LoadRootItems reads it.
    /// </summary>
    public class MatchTreePM : AbstractTreeViewPM, INotifyPropertyChanged
    {
        private ICustomizeIconService svcCtmIcon;
        private string matchedString;
        private string soughtCat;
        private Enum catLikelihood;
        private IList<AbbrevDescInfo> allCategories;

        public string Header
        {
            get { return "Matched"; }
        }

        public MatchTreePM(IUnityContainer container, string matchedString, string soughtCat, Enum catLikelihood, IList<AbbrevDescInfo> allCategories)
        {
            svcCtmIcon = container.Resolve<ICustomizeIconService>();
            this.matchedString = matchedString;
            this.soughtCat = soughtCat;
            this.catLikelihood = catLikelihood;
            this.allCategories = allCategories;

            LoadRootItems();
        }

        protected override void LoadRootItems()
        {
            // Clearing first means a repeated call still leaves exactly one root.
            RootItems.Clear();
            RootItems.Add(new MatchTreeViewItemPM(svcCtmIcon, this, matchedString, soughtCat, catLikelihood, allCategories, null));
            foreach (ITreeViewItemPM item in RootItems)
            {
                item.ExpandAndWait();
            }
        }
    }

    public class MatchTreeViewItemPM : SolutionTreeViewItemBasePM<string>
    {
        public MatchTreeViewItemPM(ICustomizeIconService svcIcon, ITreeViewPM treeModel, string matchedString, string soughtCat, Enum catLikelihood, IList<AbbrevDescInfo> allCategories, ITreeViewItemPM parent)
            : base(svcIcon, treeModel, soughtCat, matchedString, allCategories, parent)
        {
            // catLikelihood is unboxed to Likelihood, so it must hold a Likelihood value; a value
            // of another enum type throws InvalidCastException here.
            Icon = GetIconForLeafNodeByLikelihood((Likelihood)catLikelihood);
            // For a Likelihood value not listed in the helper, the helper returns null, which
            // string.Format renders as empty text, giving "Likelihood: ".
            TooltipForPrority = string.Format("Likelihood: {0}", GetStringByLikelihood((Likelihood)catLikelihood));
        }

        /// <summary>
        /// Always a leaf, so LoadChildren and CreateChildPM below simply return null.
        /// </summary>
        protected override bool AllowsChildren()
        {
            return false;
        }

        protected override IEnumerable<string> LoadChildren()
        {
            return null;
        }

        protected override ITreeViewItemPM CreateChildPM(string child)
        {
            return null;
        }

        private string GetStringByLikelihood(Likelihood likelihood)
        {
            switch (likelihood)
            {
                case Likelihood.VeryHigh:
                    return "Very high";
                case Likelihood.High:
                    return "High";
                case Likelihood.Medium:
                    return "Medium";
                case Likelihood.Low:
                    return "Low";
                case Likelihood.VeryLow:
                    return "Very low";
                default:
                    return null;
            }
        }
    }
}
