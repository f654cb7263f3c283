// Stand-in for the native definition engine wrapper: CategoryMaxWords, a category with its word limit.
namespace FendeVel.BlueFusionPP
{
    public partial class CategoryMaxWords
    {
        public CategoryMaxWords(string category, uint maxWords) { this.category = category; this.maxWords = maxWords; }
        private readonly string category;
        private readonly uint maxWords;
        public string GetCategory() { return category; }
        public uint GetMaxWords() { return maxWords; }
    }
}
