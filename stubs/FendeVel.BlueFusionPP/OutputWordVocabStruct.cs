// Stand-in for the native definition engine wrapper: OutputWordVocabStruct, a word and the categories a vocabulary gave it.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputWordVocabStruct
    {
        public string word = string.Empty, normWord = string.Empty;
        public List<OutputCategoryLikelihood> arr = new List<OutputCategoryLikelihood>();
    }
}
