/*
 * Configures the shared new-file wizard for grammars, passing the key "Grammar" to the base
 * presenter and setting its Title and TypeName.
 */
using System.Windows.Controls;
using System.Windows.Ink;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews.NewGrammarWizard
{
    public class NewGrammarWizardPresenter : NewQKBFileWizardPresenterBase
    {
        public NewGrammarWizardPresenter(IUnityContainer container)
            : base(container, "Grammar")
        {
            Title = "New Grammar";
            TypeName = "grammar";
        }
    }
}
