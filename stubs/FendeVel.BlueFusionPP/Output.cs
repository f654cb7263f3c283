// Stand-in for the native definition engine wrapper: Output, what one node gives for a test input.
// Every output is computed from the input it was given (the words of the text, or the token values).
using System;
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class Output
    {
        protected DefNode node;
        protected string input = string.Empty;
        protected Dictionary<string, string> tokens;
        protected int sensitivity;

        internal void Compute(DefNode forNode, string text, Dictionary<string, string> tokenValues, int testSensitivity)
        {
            node = forNode;
            input = text ?? string.Empty;
            tokens = tokenValues;
            sensitivity = testSensitivity;
            Build();
        }

        /// <summary>Fills the output from the input; each kind of output does its own part.</summary>
        protected virtual void Build() { }

        /// <summary>The words of the input, split at white space.</summary>
        protected List<string> Words
        {
            get { return new List<string>(input.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)); }
        }

        public bool Valid() { return node != null; }
        public void Destroy() { }
        public Type GetNodeType() { return node == null ? null : node.GetType(); }
    }
}
