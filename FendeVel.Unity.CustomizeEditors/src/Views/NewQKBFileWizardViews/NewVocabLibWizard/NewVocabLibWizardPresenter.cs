/*
 * Configures the shared new-file wizard for vocabularies, passing the key "Vocab" to the base
 * presenter and setting its Title and TypeName.
 */
using System.Windows.Controls;
using System.Windows.Ink;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews.NewVocabLibWizard
{
    public class NewVocabLibWizardPresenter : NewQKBFileWizardPresenterBase
    {
        public NewVocabLibWizardPresenter(IUnityContainer container)
            : base(container, "Vocab")
        {
            Title = "New Vocabulary";
            TypeName = "vocabulary";
        }
    }
}
