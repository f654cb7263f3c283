/*
 * Edits a gender token-order node through one property item holding token/stop-flag pairs. The
 * pairs are built in the node's order. After any validated add, remove, replace or move in that
 * list, all stop flags and the full order are written back to the node. OnPropertyChanged forwards
 * only inner property notifications to the base; any other property name raises RequireReload
 * instead.
 */
using System;
using System.Collections;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// NodeGenderTokenOrderPM
    /// </summary>
    public class NodeGenderTokenOrderPM : NodePMBase<DefNodeGenderTokenOrder>,IRequireReloadPM
    {
        /// <summary>
        /// Its collection-change callback is OnItemsCollectionChanged, the only path by which edits
        /// reach the node.
        /// </summary>
        private PropertyTokenConfigItem propertyTokenConfigItem = null;

        public NodeGenderTokenOrderPM(IUnityContainer container) : base(container) {}

        protected override void InitPropertyItems()
        {
            Name = Resources.DefinitionNodeNameGenderTokenOrder;

            StringCollection orders = node.GetTokenOrder();
            IList<KeyValuePair<string, bool>> items = new List<KeyValuePair<string, bool>>();
            foreach (string token in orders)
            {
                items.Add(new KeyValuePair<string, bool>(token, node.GetStopFlag(token)));
            }

            propertyTokenConfigItem = new PropertyTokenConfigItem(Resources.DefinitionNodePropertyViewTokenOrderLabel,items,OnItemsCollectionChanged);
            // No handler or property names are given, because updates arrive through the
            // collection callback passed in the constructor.
            AddPropertyItemWithHandler(propertyTokenConfigItem, null, null);
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "INNER_PROPERTY_CHANGED")
            {
                base.OnPropertyChanged(sender, e);
            }
            else if (e.PropertyName != "INNER_PROPERTY_CHANGED" && RequireReload != null)
            {
                RequireReload(this, new BoolEventArgs(false));
            }
        }

        public event EventHandler<BoolEventArgs> RequireReload;

        /// <summary>
        /// Rewrites every remaining pair's stop flag in list order, then replaces the whole order.
        /// Tokens dropped from the list get no SetStopFlag call.
        /// </summary>
        private void UpdateItems()
        {
            StringCollection ret = new StringCollection();
            foreach (KeyValuePair<string, bool> i in propertyTokenConfigItem.Items)
            {
                node.SetStopFlag(i.Key, i.Value);
                ret.Add(i.Key);
            }
            node.SetTokenOrder(ret);
        }

        /// <summary>
        /// Add needs non-null NewItems and Remove needs a non-empty OldItems, while Replace and
        /// Move always update. Reset and other actions change nothing. Any accepted change rewrites
        /// the full list.
        /// </summary>
        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (ValidateChanges())
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    if (e.NewItems != null)
                    {
                        UpdateItems();
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    if (e.OldItems != null && e.OldItems.Count > 0)
                    {
                        UpdateItems();
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    UpdateItems();
                }
                else if (e.Action == NotifyCollectionChangedAction.Move)
                {
                    UpdateItems();
                }
            }
        }
    }
}
