/*
 * Yes/No warning dialog that asks the user to confirm an irreversible change. The presenter sets
 * the title, message, warning icon and button captions. It then makes itself the view's data
 * context and shows that view as the dialog content.
 */
using System.Windows;
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Unity;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Framework.Views.Dialog;
using FendeVel.Unity.Common.Views.AbstractDialog;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.ConfirmBeforeApplyDialogView
{
    #region ConfirmBeforeApplyDialogPresenter

    public class ConfirmBeforeApplyDialogPresenter : AbstractDialogPresenter
    {
        private IConfirmBeforeApplyDialogView view;

        public string Text { get; set; }

        public ImageSource Icon { get; private set; }

        public ConfirmBeforeApplyDialogPresenter(IUnityContainer container, IConfirmBeforeApplyDialogView view)
            : base(container)
        {
            Title = "Continue?";
            Text = "This change cannot be undone. You will also not be able to undo all changes made up to this point. Proceed?";
            // Turns the system warning icon handle into a WPF image at its native size, so the
            // view can bind Icon.
            Icon = Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Warning.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            Help.Visibility = System.Windows.Visibility.Collapsed;

            OK.Text = "Yes";
            Cancel.Text = "No";

            this.view = view;
            // Assigned after Text and Icon are filled in, so both already hold values when the
            // view receives its context. Text keeps a public setter, so callers may replace the
            // message.
            this.view.Model = this;
            Content = this.view;
        }
    }
    #endregion

    /// <summary>
    /// Interaction logic for ConfirmBeforeApplyDialogView.xaml
    /// </summary>
    public partial class ConfirmBeforeApplyDialogView : UserControl, IConfirmBeforeApplyDialogView
    {
        public ConfirmBeforeApplyDialogView()
        {
            InitializeComponent();
        }


        #region IConfirmBeforeApplyView Members

        public object Model
        {
            set
            {
                DataContext = value;
            }
        }

        #endregion
    }
}
