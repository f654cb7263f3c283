/*
 * Runs a small dialog that asks for the name of a new folder. The constructor makes this presenter
 * the view's model, sets the dialog size, and loads a default name and a title from resources.
 * When the user confirms, ExecuteOK first calls ValidateDialog. A null or blank Name brings up an
 * error message box and skips the base OK handling, so only a non-blank name gets through.
 * TransportPresenter reads Name after Show returns true.
 */
using System;
using System.Windows;

using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Properties;

using Microsoft.Practices.Unity;


namespace FendeVel.Unity.IntegrationServers.Views.TransportView
{
    public class NewFolderDialogPresenter: AbstractDialogPresenter
    {
        private IMessageBoxService _msgSvc;
        private string _name;
        public NewFolderDialogPresenter(
            NewFolderDialogView view,
            IMessageBoxService msgSvc,
            IUnityContainer container
            )
            : base(container)
        {
            _msgSvc = msgSvc;

            // Model sets the view's DataContext, so this presenter becomes the binding source for
            // the view, including Name and Message.
            view.Model = this;
            Content = view;

            Height = 200;
            Width = 350;

            // Goes through the Name setter, so the default text raises a Name change notification
            // like any user edit.
            Name = FendeVel.Unity.IntegrationServers.Properties
                .Resources.NewFolderDialogPresenterDefaultNameText;

            Title = FendeVel.Unity.IntegrationServers.Properties
                .Resources.NewFolderDialogPresenterTitle;
        }

        public IDMSEntity Parent{ get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                // Assigning the same string again returns early and raises no notification.
                if (_name == value)
                {
                    return;
                }
                _name = value;
                FirePropertyChanged("Name");
            }
        }

        public string Message { get { return Resources.NewFolderDialogPresenterMessageText; } }

        protected override void ExecuteOK()
        {
            if (!ValidateDialog())
            {
                return;
            }


            base.ExecuteOK();
        }

        private bool ValidateDialog()
        {
            // A name made only of spaces, such as "   ", trims to length 0 and is rejected just
            // like a null name.
            if (Name == null ||
                Name.Trim().Length == 0
                )
            {
                _msgSvc.Show(AsWindow(),
                             Resources.NewFolderDialogPresenterNoNameError,
                             Resources.NewFolderDialogPresenterErrorTitle,
                             MessageBoxButton.OK,
                             MessageBoxImage.Hand);
                // Returning false makes ExecuteOK return before base.ExecuteOK, so an invalid name
                // never completes the OK action.
                return false;
            }
            return true;
        }
    }
}
