/*
 * Configures the shared new-file wizard for phonetics libraries: it passes the key "Phonetics" to
 * the base presenter and sets Title and TypeName.
 */
using System.Windows.Controls;
using System.Windows.Ink;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews.NewPhoneticsWizard
{
    public class NewPhoneticsWizardPresenter : NewQKBFileWizardPresenterBase
    {

        public NewPhoneticsWizardPresenter(IUnityContainer container)
            : base(container, "Phonetics")
        {
            Title = "New Phonetics Library";
            TypeName = "phonectics library";
        }
    }
}
