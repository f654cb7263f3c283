using System;

namespace FendeVel.ParseTool
{
    public delegate void VocabEventHandler(object sender, VocabEventArgs e);

    public delegate void GrammarEventHandler(object sender, GrammarEventArgs e);

    /// <summary>
    /// Carries a vocabulary change: the word, its category and, for a changed category, the new one.
    /// </summary>
    public class VocabEventArgs : EventArgs
    {
        private string word;
        private string category;
        private string newCategory;

        public VocabEventArgs(string word, string category, string newCategory)
        {
            this.word = word;
            this.category = category;
            this.newCategory = newCategory;
        }

        public string Word { get { return word; } }
        public string Category { get { return category; } }
        public string NewCategory { get { return newCategory; } }
    }
}
