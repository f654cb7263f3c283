using System.Xml.XPath;
using FendeVel.Framework;
using FendeVel.Framework.Extensions.CollectionExtensions;
using FendeVel.Framework.Misc;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.CustomizeEditors.Views.QKBView;
using FendeVel.Unity.CustomizeEditors.Services;
using Microsoft.Practices.Unity;
using System.Windows;
using System.Security.AccessControl;
using System.Xml.Schema;
using FendeVel.Unity.Common.Messaging.Events;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.QualityKnowledgeBases.Converters;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Views.NotesView.NoteEditDialogView
{
    /// <summary>
    /// Presenter for the note edit dialog.
    /// </summary>
    public class NoteEditDialogPresenter : AbstractDialogPresenter, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The unity container.
        /// </summary>
        private IUnityContainer container;
        /// <summary>
        /// The view.
        /// </summary>
        private INoteEditDialogView view;
        /// <summary>
        /// The message box service.
        /// </summary>
        private IMessageBoxService msgSvc;
        /// <summary>
        /// Note content.
        /// </summary>
        private string note;
        /// <summary>
        /// Note content text.
        /// </summary>
        public string Note
        {
            get
            {
                return this.note;
            }
            set
            {
                this.note = value;

                // The view is bound in the constructor; it is bound again here if no model is set.
                if (this.view.Model == null)
                {
                    this.view.Model = this;
                }
                // Only an exact empty string disables OK; whitespace still enables it, and null
                // enables it but is rejected again in ExecuteOK.
                if (value == "")
                {
                    this.OK.IsEnabled = false;
                }
                else
                {
                    this.OK.IsEnabled = true;
                }

                this.FirePropertyChanged("Note");
            }
        }

        /// <summary>
        /// Initializes a new instance of the NoteEditDialogPresenter class.
        /// </summary>
        /// <param name="container">The unity container.</param>
        /// <param name="view">The view.</param>
        /// <param name="msgSvc">The message box service.</param>
        public NoteEditDialogPresenter(IUnityContainer container, INoteEditDialogView view, IMessageBoxService msgSvc)
            : base(container)
        {
            this.container = container;
            this.view = view;
            this.msgSvc = msgSvc;

            // The dialog shows the injected view as its content.
            this.Content = this.view;
            this.view.Model = this;
            
            this.Title = "New Note";
            // The backing field is set directly so the setter's binding and OK logic do not run
            // during construction.
            this.note = "";
            this.Width = 200;
            this.Height = 150;

            // OK starts disabled because a new note is empty.
            this.OK.IsEnabled = false;
            this.Help.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// OK execute command.
        /// </summary>
        protected override void ExecuteOK()
        {
            // Null or empty text shows an error and keeps the dialog open instead of closing it.
            if (string.IsNullOrEmpty(this.note))
            {
                msgSvc.Show(Properties.Resources.QKBSchemeNewEntryDlgInvalidDataText, Properties.Resources.QKBSchemeNewEntryDlgInvalidInputTitle,
                            MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                base.ExecuteOK();
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="name">Property name</param>
        private void FirePropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
