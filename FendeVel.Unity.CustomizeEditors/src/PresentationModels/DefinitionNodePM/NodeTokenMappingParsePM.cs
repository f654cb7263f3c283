/*
 * Presentation model for a token-mapping parse node. It builds property items for solution
 * token-to-category mappings, per-token no-solution category word limits, excluded categories, the
 * default token and per-token separators, laid out on a Solution tab and a No Solution tab. Each
 * item's change is written back to the node by an Update handler, and each handler first requires
 * base.ValidateChanges(). ValidateChanges also checks that every stored category exists in
 * node.AllCategories() and that a default token is chosen whenever any no-solution mapping exists.
 * Word limits move between number and text: 0 is shown as the no-limit text, and that text is
 * parsed back to 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Practices.Unity;

using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;

using Res = FendeVel.Unity.CustomizeEditors.Properties.Resources;
using PSK = FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItemStringKeys;
using QKB = FendeVel.Unity.CustomizeEditors.Utils.DialogueQKBMethods;


namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public class NodeTokenMappingParsePM : NodePMBase<DefNodeTokenMappingParse>
    {
        private PropertyTokenMappingSLNTokenCategorysItem propertyTokenMappingSLNTokenCategorysItem;
        private PropertyTokenMappingNoSLNTokenCategoryMaxWordsItem propertyTokenMappingNoSLNTokenCategoryMaxWordsItem;
        private PropertyCategoryMultiSelectionItem propertyCategoryMultiSelectionItem;
        private PropertyStringListSelectionItem propertyDefaultTokenSelectionItem;
        private PropertyTokenSeparatorItem propertyTokenSeparatorItem;

        public NodeTokenMappingParsePM(IUnityContainer container)
            : base(container)
        { }

        protected override void InitPropertyItems()
        {
            AbbrevDescDictionary catDics = node.AllCategories();
            List<Token> tokens = node.GetDefinition().GetDatatype().GetTokens();
            List<NoSolutionTokenMapStruct> noSlnTokenMaps = node.GetNoSolutionTokens();

            // One SolutionMapping per stored token map, in stored order.
            var slnTokenCatrorys = node.GetTokens()
                                        .Select<TokenMapStruct, SolutionMapping>(tokenMap =>
                                        {
                                            return new SolutionMapping(tokenMap.GetToken(), CreateTokenMapList(tokenMap));
                                        }).ToList();
            propertyTokenMappingSLNTokenCategorysItem = new PropertyTokenMappingSLNTokenCategorysItem(slnTokenCatrorys, PropertyItemFactory.GetAbbrevDescInfoListFromPP(catDics));

            // One NoSolutionMapping per datatype token, including tokens with no stored entry. For
            // those, SingleOrDefault yields null and CreateNoSlnTokenMapList returns an empty
            // list. Two stored maps for the same token make SingleOrDefault throw.
            var noSlnTokenCatrorys = tokens.Select(token =>
                {
                    return new NoSolutionMapping(
                        token.GetName(),
                        CreateNoSlnTokenMapList(noSlnTokenMaps.SingleOrDefault(noSlnTokenMap =>
                            {
                                return noSlnTokenMap.GetToken() == token.GetName();
                            })));
                }).ToList();
            // Word-limit text rule: either 0 or a number without a leading zero, such as "25".
            string maxWordsTextRule = @"^(0|[1-9][0-9]*)";

            propertyTokenMappingNoSLNTokenCategoryMaxWordsItem
                = new PropertyTokenMappingNoSLNTokenCategoryMaxWordsItem(
                                                        noSlnTokenCatrorys,
                                                        PropertyItemFactory.GetAbbrevDescInfoListFromPP(node.AllNoSolCategories()),
                                                        maxWordsTextRule);

            // Two parallel lists are built. categoriesToExclude holds display info in the node's
            // order, and selectedExcludedCategories holds the positions of entries flagged true.
            // An abbreviation missing from catDics gets a placeholder that uses the key in all
            // three fields.
            var categoriesToExclude = new List<AbbrevDescInfo>();
            var selectedExcludedCategories = new List<int>();
            int index = 0;
            foreach (var item in node.GetExcludedCategories())
            {
                AbbrevDesc desc = catDics.GetAbbreviation(item.Key);
                if (desc == null)
                {
                    categoriesToExclude.Add(new AbbrevDescInfo(item.Key, item.Key, item.Key));
                }
                else
                    categoriesToExclude.Add(PropertyItemFactory.CreateAbbrevDescInfoFormPP(desc));

                // For example, {A:false, B:true, C:true} gives the selected indexes 1 and 2.
                if (item.Value == true)
                    selectedExcludedCategories.Add(index);
                ++index;
            }
            propertyCategoryMultiSelectionItem = new PropertyCategoryMultiSelectionItem(
                                                    Res.DefinitionNodePropertyViewCategoriesToExcludeLabel,
                                                    categoriesToExclude,
                                                    selectedExcludedCategories);

            IList<string> tokenList = tokens.Select(item => item.GetName()).ToList();
            // IndexOf returns -1 when the stored default token is not among the datatype tokens,
            // which leaves no token selected.
            propertyDefaultTokenSelectionItem = new PropertyStringListSelectionItem(
                                                    Res.DefinitionNodePropertyViewDefaultTokenLabel,
                                                    tokenList.IndexOf(node.GetDefaultToken()),
                                                    tokenList);

            List<KeyValuePair<string, SeparatorInfoInfo>> temp = new List<KeyValuePair<string, SeparatorInfoInfo>>();

            foreach (var item in node.GetSeparatorInfo())
            {
                string tname = item.Key;
                // An empty separator is displayed as the none text; UpdateTokenSeparator turns
                // that text back into an empty string.
                string tsep = string.IsNullOrEmpty(item.Value.Separator)? Res.NoneItem:item.Value.Separator;
                bool tusesep = item.Value.UseSeparator;
                temp.Add(new KeyValuePair<string, SeparatorInfoInfo>(tname, new SeparatorInfoInfo(tsep, tusesep)));
            }

            int max = Constants.MAX_CHARS_SEPARATOR;
            // Separator edits reach the node through OnItemsCollectionChanged, passed here as a
            // callback, rather than through a PropertyChanged subscription.
            propertyTokenSeparatorItem = new PropertyTokenSeparatorItem(
                                        Res.DefinitionNodePropertyViewUseSeparatorLabel,
                                        temp,
                                        max,
                                        OnItemsCollectionChanged);

            // UpdateSLNTC is tied to the CollectionChanged key of the solution item. The handlers
            // below pair the other items with their own keys.
            propertyTokenMappingSLNTokenCategorysItem.PropertyChanged += new QuickPropertyChangeHandler(
                                                                                UpdateSLNTC,
                                                                                new string[] { PSK.CollectionChanged })
                                                                            .Handler;

            propertyTokenMappingNoSLNTokenCategoryMaxWordsItem.PropertyChanged += new QuickPropertyChangeHandler(
                                                                            UpdateNoSLNTCM,
                                                                            new string[]{PSK.CollectionChanged})
                                                                        .Handler;

            propertyCategoryMultiSelectionItem.PropertyChanged += new QuickPropertyChangeHandler(
                                                                      UpdateExcludeCategory,
                                                                      new string[] { PSK.SelectedIndexs })
                                                               .Handler;

            propertyDefaultTokenSelectionItem.PropertyChanged += new QuickPropertyChangeHandler(
                                                                     UpdateDefaultToken,
                                                                      new string[] { PSK.SelectedIndex })
                                                               .Handler;

            AddPropertyItemWithHandler(
                new PropertyItemGroups(null,
                    new List<IPropertyItemGroup>()
                {
                    new PropertyItemGroup(
                        Res.DefinitionNodePropertyViewSolutionTabLabel,
                        new List<IPropertyItem>(){
                            propertyTokenMappingSLNTokenCategorysItem,
                            propertyTokenSeparatorItem
                        }),
                    new PropertyItemGroup(
                        Res.DefinitionNodePropertyViewNoSolutionTabLabel,
                        new List<IPropertyItem>(){
                            propertyTokenMappingNoSLNTokenCategoryMaxWordsItem,
                            null,
                            propertyCategoryMultiSelectionItem,
                            null,
                            propertyDefaultTokenSelectionItem
                        })
                }));
        }

        /// <summary>
        /// Turns one token's stored category abbreviations into display info. An abbreviation
        /// unknown to AllCategories still appears, with empty descriptions.
        /// </summary>
        private IList<AbbrevDescInfo> CreateTokenMapList(TokenMapStruct tokenMap)
        {
            IList<AbbrevDescInfo> catAbvInfoList = new List<AbbrevDescInfo>();

            foreach (var tokenMapItem in tokenMap.GetArray())
            {
                AbbrevDesc catAbvDesc = node.AllCategories().GetAbbreviation(tokenMapItem);
                if (catAbvDesc != null)
                {
                    catAbvInfoList.Add(FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.PropertyItemFactory.CreateAbbrevDescInfoFormPP(catAbvDesc));
                }
                else
                {
                    catAbvInfoList.Add(new AbbrevDescInfo(tokenMapItem, string.Empty, string.Empty));
                }
            }
            return catAbvInfoList;
        }

        /// <summary>
        /// A null map, meaning the token has no stored no-solution entry, gives an empty list.
        /// </summary>
        private IList<KeyValuePair<AbbrevDescInfo, string>> CreateNoSlnTokenMapList(NoSolutionTokenMapStruct scmwl)
        {
            if (scmwl == null)
                return new List<KeyValuePair<AbbrevDescInfo, string>>();

            return scmwl.GetArray().Select(item =>
            {
                var key = node.AllCategories().GetAbbreviation(item.GetCategory()) == null ?
                    new AbbrevDescInfo(item.GetCategory(), string.Empty, string.Empty) :
                    FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.PropertyItemFactory.CreateAbbrevDescInfoFormPP(
                                         node.AllCategories().GetAbbreviation(item.GetCategory()));

                return new KeyValuePair<AbbrevDescInfo, string>(key, GetMaxWord(item.GetMaxWords()));

            }).ToList();
        }

        /// <summary>
        /// A word limit of 0 means no limit, so 0 shows the no-limit text and 5 shows "5". The
        /// string overload of GetMaxWord reverses this.
        /// </summary>
        private string GetMaxWord(uint maxword)
        {
            string descMaxword = Res.DefinitionNodePropertyViewNoLimitText;
            if (maxword != 0)
            {
                descMaxword = maxword.ToString(); ;
            }
            return descMaxword;
        }

        /// <summary>
        /// Checks run in order: base validation, then the category check, which sets the message.
        /// Because of &amp;&amp;, ValidateChangesForNoSLN only runs when every category is valid.
        /// </summary>
        public override bool ValidateChanges()
        {
            if (!base.ValidateChanges())
                return false;

            bool isValid = true;
            IList<string> missingCats = CheckTokenMapping(ref isValid);
            if (!isValid)
            {
                // For example, missing X and Y give "Invalid categories: 'X', 'Y'." and set both
                // message fields.
                MissingInformation = ValidationErrorMSG = string.Format("Invalid categories: '{0}'.", string.Join("', '",missingCats.ToArray()));
            }

            return isValid && ValidateChangesForNoSLN();
        }

        /// <summary>
        /// Checks the categories stored on the node, not the property items. Each unknown
        /// abbreviation is listed once, in the order first met.
        /// </summary>
        private IList<string> CheckTokenMapping(ref bool isValid)
        {
            isValid = true;
            IList<string> invalidCats = new List<string>();
            List<Token> tokens = node.GetDefinition().GetDatatype().GetTokens();

            List<TokenMapStruct> tempSln = node.GetTokens();

            List<NoSolutionTokenMapStruct> tempNoSln = node.GetNoSolutionTokens();

            foreach (var tokenCatsList in tempSln)
            {
                foreach (var catItem in tokenCatsList.GetArray())
                {
                    if (node.AllCategories().GetAbbreviation(catItem) == null)
                    {
                        isValid = false;
                        if (!invalidCats.Contains(catItem))
                            invalidCats.Add(catItem);
                    }
                }
            }


            foreach (var noslnTokenCatsList in tempNoSln)
            {
                foreach (var noslnCatItem in noslnTokenCatsList.GetArray())
                {
                    if (node.AllCategories().GetAbbreviation(noslnCatItem.GetCategory()) == null)
                    {
                        isValid = false;
                        if (!invalidCats.Contains(noslnCatItem.GetCategory()))
                            invalidCats.Add(noslnCatItem.GetCategory());
                    }
                }
            }


            return invalidCats;
        }

        /// <summary>
        /// Reads the current property items. The default token stays empty when the selected index
        /// is out of range.
        /// </summary>
        private bool ValidateChangesForNoSLN()
        {
            string defaultToken = string.Empty;

            if (propertyDefaultTokenSelectionItem.SelectedIndex >= 0 &&
                propertyDefaultTokenSelectionItem.Items.Count > propertyDefaultTokenSelectionItem.SelectedIndex)
            {
                defaultToken = propertyDefaultTokenSelectionItem.Items[propertyDefaultTokenSelectionItem.SelectedIndex];
            }

            if (defaultToken.Length == 0)
            {
                // An empty default token is allowed only when no token has any no-solution
                // mapping.
                foreach (var item in propertyTokenMappingNoSLNTokenCategoryMaxWordsItem.Items)
                {
                    var temp = item as NoSolutionMapping;
                    if (temp.ChildrenItems.Count > 0)
                    {
                        ValidationErrorMSG = MissingInformation = Res.DefinitionEditorErrorMsgNoDefaultToken;
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Rebuilds every solution token map from the item and replaces the node's whole list.
        /// </summary>
        private void UpdateSLNTC()
        {
            if (base.ValidateChanges())
            {
                List<TokenMapStruct> tempTokenmaps = new List<TokenMapStruct>();
                foreach (var item in propertyTokenMappingSLNTokenCategorysItem.Items)
                {
                    SolutionMapping temp = item as SolutionMapping;
                    System.Collections.Specialized.StringCollection tCats = new System.Collections.Specialized.StringCollection();
                    foreach (var c in temp.ChildrenItems)
                    {
                        tCats.Add(c.Abbreviation);
                    }
                    tempTokenmaps.Add(new TokenMapStruct(temp.Token, tCats));
                }

                node.SetTokens(tempTokenmaps);
            }
        }

        /// <summary>
        /// Tokens with at least one category limit are added to the node and to the new list.
        /// Tokens with none are removed from the node and left out. The full list then replaces the
        /// stored one.
        /// </summary>
        private void UpdateNoSLNTCM()
        {
            if (base.ValidateChanges())
            {
                List<NoSolutionTokenMapStruct> tempTokenmaps = new List<NoSolutionTokenMapStruct>();
                foreach (var item in propertyTokenMappingNoSLNTokenCategoryMaxWordsItem.Items)
                {
                    NoSolutionMapping temp = item as NoSolutionMapping;

                    string noslntoken = temp.Token;
                    var childItems = temp.ChildrenItems;

                    List<CategoryMaxWords> tempNoSolTokenMapWords
                        = childItems.Select(item0 => new CategoryMaxWords(item0.Key.Abbreviation, GetMaxWord(item0.Value))).ToList();

                    if (tempNoSolTokenMapWords.Count > 0)
                    {
                        tempTokenmaps.Add(new NoSolutionTokenMapStruct(noslntoken, tempNoSolTokenMapWords));
                        node.AddNoSolutionToken(noslntoken);
                    }
                    else
                    {
                        node.RemoveNoSolutionToken(noslntoken);
                    }
                }

                node.SetNoSolutionTokens(tempTokenmaps);
            }
        }

        /// <summary>
        /// The no-limit text maps to 0. A failed TryParse also leaves 0, so "12" gives 12 and "abc"
        /// gives 0, the same as no limit.
        /// </summary>
        private uint GetMaxWord(string maxword)
        {
            uint intMaxword = 0;
            if (maxword == Res.DefinitionNodePropertyViewNoLimitText)
            {
                intMaxword = 0;
            }
            else
            {
                UInt32.TryParse(maxword, out intMaxword);
            }
            return intMaxword;
        }

        /// <summary>
        /// Clears all exclusions, then goes through every listed category: those at selected
        /// indexes are excluded and the rest are explicitly included.
        /// </summary>
        private void UpdateExcludeCategory()
        {
            if (base.ValidateChanges())
            {
                node.RemoveAllExcludedCategories();

                for (int i = 0; i < propertyCategoryMultiSelectionItem.Items.Count; i++)
                {
                    if (propertyCategoryMultiSelectionItem.SelectedIndexs.IndexOf(i) != -1)
                        node.ExcludeCategory(propertyCategoryMultiSelectionItem.Items[i].Abbreviation);
                    else
                        node.IncludeCategory(propertyCategoryMultiSelectionItem.Items[i].Abbreviation);
                    
                }
            }
        }

        private void UpdateDefaultToken()
        {
            if (base.ValidateChanges())
            {
                // An empty token name is not stored, which leaves the node's default token
                // unchanged.
                string defaultToken = propertyDefaultTokenSelectionItem.Items[propertyDefaultTokenSelectionItem.SelectedIndex];
                if (defaultToken.Length > 0)
                {
                    node.SetDefaultToken(defaultToken);
                }
            }
        }

        /// <summary>
        /// The none text is turned back into an empty separator. The dictionary is keyed by token
        /// name, so a repeated name keeps its last entry.
        /// </summary>
        private void UpdateTokenSeparator()
        { 
            if (base.ValidateChanges())
            {
                Dictionary<string, SeparatorInfo> tempSeps = new Dictionary<string, SeparatorInfo>();

                foreach (var item in propertyTokenSeparatorItem.Items)
                {
                    string tSep = item.Value.Separator == Res.NoneItem ? string.Empty : item.Value.Separator;
                    var tSepinfo = new SeparatorInfo(item.Value.IsUsed, tSep);
                    tempSeps[item.Key] = tSepinfo;
                }

                node.SetSeparatorInfo(tempSeps);
            }
        }

        /// <summary>
        /// Only Add with new items, Remove with at least one old item, and Replace write separators
        /// back. Other actions such as Move and Reset are ignored.
        /// </summary>
        private void OnItemsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (base.ValidateChanges())
            {
                switch (e.Action)
                {
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                        {
                            if (e.NewItems != null)
                            {
                                UpdateTokenSeparator();
                            }
                            break;
                        }
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                        {
                            if (e.OldItems != null && e.OldItems.Count > 0)
                            {
                                UpdateTokenSeparator();
                            }
                            break;
                        }
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                        {
                            UpdateTokenSeparator();
                            break;
                        }
                }
            }
        }
    }
}
