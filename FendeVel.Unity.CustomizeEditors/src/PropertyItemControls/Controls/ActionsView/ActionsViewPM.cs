/*
 * Presentation models for editing a list of actions. Each row (ActionItemPM) pairs a nominal token
 * string with an integer Token, an index into ActionsViewPM.Tokens. ActionsViewPM converts between
 * the model's (key, replacement) pairs and the row models by looking up the replacement's position
 * in Tokens. Position 0 of Tokens is the NoneItem resource, followed by the item's TokenList.
 * CreateItemPM, CreateItem and UpdateItemPM are the base list editor's hooks for building a row,
 * writing it back and refreshing it.
 */
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.Service.Data;
using System;
namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ActionsView
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class ActionItemPM : AbstractEditRowItemPM
    {
        #region NominalToken : string

        private string nominalToken;
        public string NominalToken
        {
            get { return nominalToken; }
            set
            {
                // An unchanged value returns early, so PropertyChanged fires only on a real
                // change.
                if (nominalToken == value) { return; }
                nominalToken = value;

                FirePropertyChanged("NominalToken");
            }
        }

        #endregion

        #region Token : int

        private int token;

        public int Token
        {
            get { return token; }
            set
            {
                if (token != value)
                {
                    token = value;

                    FirePropertyChanged("Token");
                }
            }
        }

        #endregion
        
        /// <summary>
        /// Fields are set directly, so building a row raises no change notifications.
        /// </summary>
        public ActionItemPM(string nominalToken, int replacement)
        {
            this.nominalToken = nominalToken;
            this.token = replacement;
        }
    }

    public class ActionsViewPM : ListEditorViewPMBase<IPropertyActionsItem, KeyValuePair<string, string>, ActionItemPM>
    {
        #region Tokens : IList<string>

        /// <summary>
        /// namemap的mapping的替代字典标记列表
        /// </summary>
        public IList<string> Tokens
        {
            get
            {
                if (item == null)
                {
                    return null;
                }
                else
                {
                    // Built fresh on every read. Inserting the none entry shifts each token up by
                    // one, so TokenList ["A","B"] gives [NoneItem,"A","B"] and "B" has index 2.
                    var list = new List<string>().Concat(item.TokenList).ToList();
                    list.Insert(0, Resources.NoneItem);
                    return list;
                }
            }
        }

        #endregion

        public ActionsViewPM(IUnityContainer container)
            : base(container)
        {
        }

        protected override ActionItemPM CreateItemPM(KeyValuePair<string, string> itemModel)
        {
            // A replacement not found in Tokens gives -1.
            return new ActionItemPM(itemModel.Key, Tokens.IndexOf(itemModel.Value));
        }

        /// <summary>
        /// With the same lists, a Token of 2 writes back "B".
        /// </summary>
        protected override KeyValuePair<string, string> CreateItem(ActionItemPM pm)
        {
            // pm.Token must be a valid index; -1 from an unknown replacement is written as the none entry.
            return new KeyValuePair<string, string>(pm.NominalToken, Tokens[Math.Max(0, pm.Token)]);
        }

        protected override void UpdateItemPM(ActionItemPM pm, KeyValuePair<string, string> itemModel)
        {
            pm.NominalToken = itemModel.Key;
            // As in CreateItemPM, an unknown replacement becomes -1.
            pm.Token = this.Tokens.IndexOf(itemModel.Value);
        }
    }
}
