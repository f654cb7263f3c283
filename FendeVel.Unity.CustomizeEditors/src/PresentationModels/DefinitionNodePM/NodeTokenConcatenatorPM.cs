/*
 * Edits a token concatenator node through a single list item of token, separator string and use
 * flag entries. The list order loads from the node's token order. Any Add, Remove, Replace or Move
 * rewrites the token order first and then each token's flag and separator. An empty separator is
 * treated as one space when loading and when saving.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Unity;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Objects;
using System.Collections.Specialized;
using FendeVel.Unity.CustomizeEditors.Properties;
using System.Windows;


namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeTokenConcatenatorPM : NodePMBase<DefNodeTokenConcatenator>
    {
        PropertyTokenSeparatorItem propertyTokenSeparatorItem;

        public NodeTokenConcatenatorPM(IUnityContainer container)
            : base(container)
        {

        }

        protected override void InitPropertyItems()
        {
            // Init Property item
            IList<KeyValuePair<string, SeparatorInfoInfo>> itemList = new List<KeyValuePair<string, SeparatorInfoInfo>>();

            // The order of this collection becomes the list order shown to the user.
            StringCollection tokenOrders = node.GetTokenOrder();
            foreach (string tok in tokenOrders)
            {
                // An empty or null separator is shown as a single space, so "" appears as " ".
                string sepStr = string.IsNullOrEmpty(node.GetSeparatorString(tok)) ? " " : node.GetSeparatorString(tok);
                bool isUsed = node.GetSeparatorFlag(tok);

                itemList.Add(new KeyValuePair<string, SeparatorInfoInfo>(tok, new SeparatorInfoInfo(sepStr, isUsed)));
            }

            // Caps separator length in the item at the editor-wide maximum.
            int maxSep = Constants.MAX_CHARS_STANDARDIZATION_SEPARATOR;
            propertyTokenSeparatorItem = new PropertyTokenSeparatorItem(Resources.DefinitionNodeTokenConcatenatorTokenSeparatorLabel,
                                                                        itemList, maxSep, OnItemsCollectionChanged);

            AddPropertyItemWithHandler(propertyTokenSeparatorItem);
        }


        /// <summary>
        /// Writes the whole list back to the node, not only the entry that changed.
        /// </summary>
        void UpdateTokenSeparator()
        {
            if (ValidateChanges())
            {
                StringCollection tokCollection = new StringCollection();

                // Set token order
                foreach (KeyValuePair<string, SeparatorInfoInfo> sep in propertyTokenSeparatorItem.Items)
                {
                    tokCollection.Add(sep.Key);
                }
                // The order is set before the per-token separators are written, taken from the
                // list order as it is now.
                node.SetTokenOrder(tokCollection);

                // Set token separator string
                foreach (KeyValuePair<string, SeparatorInfoInfo> sep in propertyTokenSeparatorItem.Items)
                {
                    node.SetSeparatorFlag(sep.Key, sep.Value.IsUsed);
                    // Stores a space instead of an empty separator, to match how loading displays
                    // it.
                    node.SetSeparatorString(sep.Key, string.IsNullOrEmpty(sep.Value.Separator) ? " " : sep.Value.Separator);
                }
            }
        }

        void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (ValidateChanges())
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    if (e.NewItems != null)
                    {
                        UpdateTokenSeparator();
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    if (e.OldItems != null && e.OldItems.Count > 0)
                    {
                        UpdateTokenSeparator();
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    UpdateTokenSeparator();
                }
                else if (e.Action == NotifyCollectionChangedAction.Move)
                {
                    UpdateTokenSeparator();
                }
            }
        }

    }
}
