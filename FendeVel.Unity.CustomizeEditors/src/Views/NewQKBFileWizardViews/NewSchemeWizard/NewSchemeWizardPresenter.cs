/*
 * Configures the shared new-file wizard for schemes, passing the key "Scheme" to the base
 * presenter and setting its Title and TypeName.
 */
using System.Windows.Controls;
using System.Windows.Ink;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews.NewSchemeWizard
{

    public class NewSchemeWizardPresenter : NewQKBFileWizardPresenterBase
    {
        public NewSchemeWizardPresenter(IUnityContainer container)
            : base(container, "Scheme")
        {
            Title = "New Scheme";
            TypeName = "scheme";
        }
    }
}
