using System.Windows;
using System.Windows.Media;

namespace FendeVel.Framework.Views.AbstractDialog
{
    /// <summary>
    /// A dialog: a window showing a content with a row of buttons (OK, Cancel, Help and others).
    /// </summary>
    public interface IAbstractDialogPresenter
    {
        string Title { get; set; }

        Window Owner { get; set; }

        ImageSource Icon { get; set; }

        double Width { get; set; }

        double Height { get; set; }

        bool IsModal { get; set; }

        /// <summary>Shows the dialog; a modal one returns whether it was closed with OK.</summary>
        bool Show();

        void Close();

        void ForceDispose();
    }
}
