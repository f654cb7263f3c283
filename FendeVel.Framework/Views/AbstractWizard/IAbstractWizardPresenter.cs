using System.Collections.Generic;
using System.Windows;
using FendeVel.Framework.Commands;

namespace FendeVel.Framework.Views.AbstractWizard
{
    /// <summary>
    /// A wizard: pages shown one after the other with Back, Next, Finish, Cancel and Help buttons.
    /// </summary>
    public interface IAbstractWizardPresenter
    {
        string Title { get; set; }

        Window Owner { get; set; }

        IList<IWizardPagePresenter> Pages { get; set; }

        IWizardPagePresenter CurrentPage { get; }

        ButtonCommand Back { get; }

        ButtonCommand Next { get; }

        ButtonCommand Finish { get; }

        ButtonCommand Cancel { get; }

        ButtonCommand Help { get; }

        /// <summary>Shows the wizard until it closes; returns whether it closed with Finish.</summary>
        bool Show();
    }
}
