using System.Collections.Generic;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    /// <summary>
    /// The rest of TestResultBase: the categories and entities a result's abbreviations are looked up
    /// in, taken from the library of the node that gave the result.
    /// </summary>
    public abstract partial class TestResultBase<T>
    {
        /// <summary>
        /// The categories of the node's library: its grammar for a grammar pattern node, its
        /// vocabulary for a vocabulary node, those of every child for a group; none otherwise.
        /// </summary>
        protected IList<AbbrevDescInfo> GetAllCategories(NodePM nodePM)
        {
            var result = new List<AbbrevDescInfo>();
            if (nodePM == null || nodePM.BFPPNode == null)
            {
                return result;
            }
            AddCategories(nodePM.BFPPNode, result);
            return result;
        }

        /// <summary>The identities an identification node can give; none for other nodes.</summary>
        protected IList<AbbrevDescInfo> GetAllEntities(NodePM nodePM)
        {
            if (nodePM == null) return new List<AbbrevDescInfo>();
            AbbrevDescDictionary identities = null;
            var pattern = nodePM.BFPPNode as DefNodePatternIdentification;
            if (pattern != null) identities = pattern.AllIdentities();
            var scheme = nodePM.BFPPNode as DefNodeLibSchemeIdentification;
            if (scheme != null) identities = scheme.AllIdentities();
            return PropertyItemFactory.GetAbbrevDescInfoListFromAbbrevDescDictionaryPP(identities, null);
        }

        private static void AddCategories(DefNode node, List<AbbrevDescInfo> result)
        {
            AbbrevDescDictionary categories = null;
            if (node is DefNodePatternParse) categories = ((DefNodePatternParse)node).AllCategoriesFromGrammar(((DefNodePatternParse)node).GetGrammar());
            else if (node is DefNodePatternIdentification) categories = ((DefNodePatternIdentification)node).AllCategoriesFromGrammar(((DefNodePatternIdentification)node).GetGrammar());
            else if (node is DefNodePatternExtraction) categories = ((DefNodePatternExtraction)node).AllCategoriesFromGrammar(((DefNodePatternExtraction)node).GetGrammar());
            else if (node is DefNodePatternGuessLocale) categories = ((DefNodePatternGuessLocale)node).AllCategoriesFromGrammar(((DefNodePatternGuessLocale)node).GetGrammar());
            else if (node is DefNodeLibVocab) categories = ((DefNodeLibVocab)node).AllCategoriesFromVocab(((DefNodeLibVocab)node).GetLibrary());
            if (categories != null)
            {
                foreach (AbbrevDesc item in categories.GetArray())
                {
                    if (!result.Exists(c => c.Abbreviation == item.Abbreviation))
                    {
                        result.Add(PropertyItemFactory.CreateAbbrevDescInfoFormPP(item));
                    }
                }
            }
            var group = node as Group;
            if (group != null)
            {
                foreach (DefNode child in group.GetNodes())
                {
                    AddCategories(child, result);
                }
            }
        }
    }
}
