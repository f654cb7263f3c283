/*
 * Configures the shared new-file wizard for regex libraries: it passes the key "Regex" to the base
 * presenter and sets Title and TypeName.
 */
using System.Windows.Controls;
using System.Windows.Ink;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews.NewRegexLibWizard
{
    public class NewRegexLibWizardPresenter : NewQKBFileWizardPresenterBase
    {

        public NewRegexLibWizardPresenter(IUnityContainer container)
            : base(container, "Regex")
        {
            Title = "New Regex Library";
            TypeName = "regex library";
        }
    }
}
