/*
 * Carries a grammar change to event handlers: an old category, a new category and a rule string,
 * fixed in the constructor and readable only through properties.
 */
using System;

namespace FendeVel.ParseTool
{
    public class GrammarEventArgs : EventArgs
    {
        private string oldCategory = "";
        private string newCategory = "";
        private string ruleString = "";

        /// <summary>
        /// Replaces the empty-string defaults with the arguments as given, so a null argument makes
        /// the matching property return null.
        /// </summary>
        public GrammarEventArgs(string oldCat, string newCat, string ruleStr) 
        {
            oldCategory = oldCat;
            newCategory = newCat;
            ruleString = ruleStr;
        }

        public string OldCategory { get { return oldCategory; } }
        public string NewCategory { get { return newCategory; } }
        public string RuleString { get { return ruleString; } }
    }
}
