// Stand-in for the native definition engine wrapper: OutputSolutionRule, one rule of a parse solution and the rules under it.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputSolutionRule
    {
        private readonly string category, subString;
        private readonly Priority priority;
        private readonly List<OutputSolutionRule> children;
        public OutputSolutionRule(string category, string subString, Priority priority, List<OutputSolutionRule> children) { this.category = category; this.subString = subString; this.priority = priority; this.children = children ?? new List<OutputSolutionRule>(); }
        public string GetCategory() { return category; }
        public string GetSubString() { return subString; }
        public Priority GetPriority() { return priority; }
        public List<OutputSolutionRule> Children() { return children; }
        public List<string> GetSubCategories() { return children.ConvertAll(c => c.GetCategory()); }
    }
}
