using System.Collections.Generic;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public class NodeMatchcodeLayoutPM : NodePMBase<DefNodeMatchcodeLayout>
    {
        /// <summary>
        /// List of tokens ordered for showing.
        /// </summary>
        public IList<string> Tokens { get; private set; }

        public NodeMatchcodeLayoutPM(IUnityContainer container) : base(container) { }

        //Property item for 'match code layout list'.
        PropertyMatchcodeLayoutItem propertyMatchcodeLayoutItem;
        /// <summary>
        /// Init property items in panel.
        /// </summary>
        protected override void InitPropertyItems()
        {
            // A fresh list is made on each init, so tokens from an earlier node do not carry over.
            Tokens = new List<string>();

            foreach (string token in node.TokenOrder())
            {
                Tokens.Add(token);
            }

            propertyMatchcodeLayoutItem = new PropertyMatchcodeLayoutItem("", node);

            // No handler and no property name: the layout item edits the node itself, so the panel
            // has nothing to save.
            AddPropertyItemWithHandler(propertyMatchcodeLayoutItem, null, "");
        }
    }
}
