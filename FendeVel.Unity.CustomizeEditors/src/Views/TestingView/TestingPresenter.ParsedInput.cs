namespace FendeVel.Unity.CustomizeEditors.Views.TestingView
{
    using System.Collections.Generic;
    using FendeVel.BlueFusionPP;

    /// <summary>The rest of TestingPresenter: whether the definition under test takes parsed input.</summary>
    public partial class TestingPresenter
    {
        /// <summary>
        /// A definition takes parsed (token by token) input when one of its tokenizing nodes allows
        /// parsed input; otherwise its test inputs are single texts.
        /// </summary>
        private bool AcceptsParsedData()
        {
            if (definitionPM == null || definitionPM.PPDef == null)
            {
                return false;
            }
            return AllowsParsedInput(definitionPM.PPDef.GetNodes());
        }

        private static bool AllowsParsedInput(IEnumerable<DefNode> nodes)
        {
            foreach (DefNode node in nodes)
            {
                var tokenize = node as DefNodeEmbedDefinitionTokenize;
                if (tokenize != null && tokenize.GetAllowParsedInput())
                {
                    return true;
                }
                var group = node as Group;
                if (group != null && AllowsParsedInput(group.GetNodes()))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
