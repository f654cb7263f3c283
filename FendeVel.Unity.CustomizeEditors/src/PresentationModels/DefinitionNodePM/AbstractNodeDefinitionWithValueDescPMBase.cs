/*
 * Base presentation model for definition nodes that carry a list of value and description entries,
 * one of which is the default. It wraps each ParameterEntityTriple from GetEntityVaules in a
 * ParameterEntityTripleInfo and shows the wrappers in a value-description list item. Additions,
 * removals and replacements in that list are copied back into the ParameterEntityValues. Once the
 * list has changed, later property changes raise RequireReload instead of going to the base
 * handler. Subclasses supply the values source, the value length limit and the messages.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.Generic;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyEditors;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using System.Collections.ObjectModel;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public abstract class AbstractNodeDefinitionWithValueDescPMBase<T> : AbstractHeaderNodePM<T>, IRequireReloadPM where T : DefNode
    {
        protected abstract ParameterEntityValues GetEntityVaules();

        /// <summary>
        /// Null until InitPropertyItems runs, which is why ValidateChanges and
        /// OnItemsCollectionChanged test it before use.
        /// </summary>
        private PropertyValueDescriptionListItem propertyNameDescriptionListItem;
        private ObservableCollection<IParameterEntity> lastList;
        protected abstract string ValidationUniquenessErrorMSGForEntityValue { get; }
        protected abstract int ValueMaxLength { get; }
        protected abstract string ValidationErrorMSGForEntityValue { get; }
        protected abstract string ConfirmationCaption { get; }
        protected abstract string ConfirmationText { get; }

        public AbstractNodeDefinitionWithValueDescPMBase(IUnityContainer container)
            : base(container)
        {
        }

        protected override void InitPropertyItems()
        {
            // Runs the base first so the surface checkbox is added ahead of the value list.
            base.InitPropertyItems();

            //Set value-info
            ParameterEntityValues v = GetEntityVaules();
            lastList = new ObservableCollection<IParameterEntity>();
            List<ParameterEntityTriple> list = v.GetList();

            // Ends as the index of the last triple flagged default, or -1 when none is flagged.
            // For triples a, b and c where only b is default, it ends as 1.
            int lastDefault = -1;

            foreach (ParameterEntityTriple item in list)
            {
                lastList.Add(new ParameterEntityTripleInfo(item));
                if (item.GetDefault())
                    lastDefault = list.IndexOf(item);
            }

            int maxLength = ValueMaxLength;
            var maxDescLength = Constants.MAX_CHARS_STRING;

            propertyNameDescriptionListItem = new PropertyValueDescriptionListItem(Resources.DefinitionNodeNameDescLabel,
                                                                                   lastList,
                                                                                   lastDefault, maxLength, maxDescLength,
                                                                OnItemsCollectionChanged,
                                                                ValidationUniquenessErrorMSGForEntityValue,
                                                                ConfirmationCaption, ConfirmationText);

            // A change to the list's DefaultIndex runs UpdateDefault, which rewrites the default
            // flag on every entry.
            AddPropertyItemWithHandler(propertyNameDescriptionListItem, UpdateDefault, "DefaultIndex");
        }

        /// <summary>
        /// Passes only when the base validation passes and at least one entry exists. The
        /// entry-count message is set only when the base check passed, so after a base failure the
        /// message the base set stays in place.
        /// </summary>
        public override bool ValidateChanges()
        {
            bool result = false;

            if (base.ValidateChanges())
            {
                if (propertyNameDescriptionListItem != null && propertyNameDescriptionListItem.Items.Count >= 1)
                {
                    result = true;
                }
                else
                {
                    this.ValidationErrorMSG = ValidationErrorMSGForEntityValue;
                }
            }

            return result;
        }

        /// <summary>
        /// Set by any list change that passes base validation, and nothing in this class clears it.
        /// From then on, every property change except INNER_PROPERTY_CHANGED raises RequireReload
        /// instead of reaching the base handler.
        /// </summary>
        bool isNeedReloadDefintion = false;
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "INNER_PROPERTY_CHANGED")
            {
            }
            else if (isNeedReloadDefintion)
            {
                if (this.RequireReload != null)
                    this.RequireReload(this, new BoolEventArgs(true));
            }
            else
            {
                base.OnPropertyChanged(sender, e);
            }
        }

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // List edits are ignored while the base validation fails or before the list item
            // exists.
            if (base.ValidateChanges() && propertyNameDescriptionListItem != null)
            {
                isNeedReloadDefintion = true;

                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    if (e.NewItems != null)
                    {
                        ParameterEntityValues paraVaules = GetEntityVaules();
                        foreach (ParameterEntityTripleInfo pti in e.NewItems)
                        {
                            ParameterEntityTriple triple = paraVaules.Add();
                            // The first entry added to an empty list becomes the default: after
                            // the add, Items.Count is 1, so IsDefault is forced to true. A null
                            // description is stored as an empty string.
                            pti.IsDefault = (propertyNameDescriptionListItem.Items.Count == 1 ? true : pti.IsDefault);
                            triple.Set(pti.Name, (pti.Description != null ? pti.Description : ""), pti.IsDefault);
                            // Linking the wrapper to its stored triple lets Remove and Replace
                            // find that entry later.
                            pti.Triple = triple;
                        }
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    if (e.OldItems != null && e.OldItems.Count > 0)
                    {
                        ParameterEntityValues paraVaules = GetEntityVaules();
                        bool isHasDefault = false;
                        foreach (ParameterEntityTripleInfo pti in e.OldItems)
                        {
                            if (pti.IsDefault)
                                isHasDefault = true;

                            paraVaules.Remove(pti.Triple);
                        }

                        // If the default entry was removed and other entries remain, the first
                        // remaining entry is promoted and committed, so the list keeps a default.
                        if (isHasDefault && propertyNameDescriptionListItem.Items.Count > 0)
                        {
                            ((ParameterEntityTripleInfo)propertyNameDescriptionListItem.Items[0]).IsDefault = true;
                            ((ParameterEntityTripleInfo)propertyNameDescriptionListItem.Items[0]).CommitValue();
                        }
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    // A replacing wrapper takes over the old entry's triple and reads its default
                    // flag from that triple. An edit therefore keeps the same stored entry and its
                    // default state.
                    foreach (ParameterEntityTripleInfo newpti in e.NewItems)
                    {
                        ParameterEntityTripleInfo oldpti = (ParameterEntityTripleInfo)e.OldItems[0];

                        if (newpti.Name != oldpti.Name || newpti.Description != oldpti.Description)
                            isNeedReloadDefintion = true;

                        newpti.Triple = oldpti.Triple;
                        newpti.IsDefault = oldpti.Triple.GetDefault();
                        newpti.CommitValue();
                    }
                }
            }
        }

        private void UpdateDefault()
        {
            // Flags only the entry at DefaultIndex as default and commits every entry. With
            // DefaultIndex 2 and four entries, only the third entry is flagged.
            foreach (ParameterEntityTripleInfo triple in propertyNameDescriptionListItem.Items)
            {
                triple.IsDefault = (propertyNameDescriptionListItem.Items.IndexOf(triple) == propertyNameDescriptionListItem.DefaultIndex);
                triple.CommitValue();
            }
        }

        #region IRequireReloadPM Members

        /// <summary>
        /// Raised with true when the definition needs reloading after its entries changed.
        /// </summary>
        public event EventHandler<BoolEventArgs> RequireReload;

        #endregion
    }
}
