/*
 * Takes a grammar name in order to update either the category list or the grammar.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public interface IGrammarCategoryListProvider
    {
        void UpdateCategoryList(string grammarName);
        void UpdateGrammar(string grammarName);
    }
}
