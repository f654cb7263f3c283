using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Collections.Specialized;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    /// <summary>The rest of TokenMappingViewPM: an edited row is written to the mapping, with undo.</summary>
    public abstract partial class TokenMappingViewPM<PropertyItemT, MappingT, MappingItemT, ItemPMT>
    {
        /// <summary>
        /// A row committed for the first time is added to the selected token's mapping at its place;
        /// a row already mapped replaces its old value. The view already shows the row, so the
        /// mapping's own change is not mirrored back.
        /// </summary>
        private void OnItemCommitEdit(object sender, EventArgs e)
        {
            ItemPMT pm = (ItemPMT)sender;
            string token = SelectedToken;
            if (token == null || !mappings.ContainsKey(token))
                return;
            int index = mappings[token].IndexOf(pm);
            if (index < 0)
                return;
            MappingItemT newModel = CreateItem(pm);
            try
            {
                ignoreChangesFromPropertyItems = true;
                MappingItemT oldModel;
                if (cache[token].TryGetValue(pm, out oldModel))
                {
                    PushUndoAndApply(new CollectionReplaceUndoable<PropertyItemT, MappingT, MappingItemT>(token, item, index, oldModel, newModel));
                }
                else
                {
                    PushUndoAndApply(new CollectionAddRemoveUndoable<PropertyItemT, MappingT, MappingItemT>(token, item, newModel, true, index));
                }
                cache[token][pm] = newModel;
            }
            finally
            {
                ignoreChangesFromPropertyItems = false;
            }
        }
    }
}
