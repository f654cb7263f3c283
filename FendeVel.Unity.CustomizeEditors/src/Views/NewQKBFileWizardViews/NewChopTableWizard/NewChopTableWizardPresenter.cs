/*
 * Configures the shared new-file wizard for chop tables: it passes the key "ChopTable" to the base
 * presenter and sets Title and TypeName.
 */
using System.Windows.Controls;
using System.Windows.Ink;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews.NewChopTableWizard
{
    public class NewChopTableWizardPresenter : NewQKBFileWizardPresenterBase
    {

        public NewChopTableWizardPresenter(IUnityContainer container)
            : base(container, "ChopTable")
        {
            Title = "New Chop Table";
            TypeName = "chop table";
        }
    }
}
