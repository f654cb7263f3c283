using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Views.Help;
using Unity;

namespace FendeVel.Framework.Views.AbstractDialog
{
    /// <summary>
    /// Base of the dialogs: a <see cref="DialogWindow"/> showing <see cref="Content"/> with the buttons of
    /// <see cref="ButtonCommands"/> (OK, Cancel and Help to begin with). OK and Cancel close the dialog with their
    /// result, Help opens the dialog's help page. When the window has closed, <see cref="Dispose"/> runs.
    /// </summary>
    public abstract class AbstractDialogPresenter : IAbstractDialogPresenter, INotifyPropertyChanged
    {
        protected DialogWindow _dialog;
        private readonly IUnityContainer container;
        private bool closed;
        private bool disposed;
        private object content;
        private string title;
        private Window owner;
        private ImageSource icon;
        private double width = double.NaN;
        private double height = double.NaN;
        private SizeToContent sizeToContent = SizeToContent.Manual;

        protected AbstractDialogPresenter()
            : this(null)
        {
        }

        protected AbstractDialogPresenter(IUnityContainer container)
        {
            this.container = container;
            IsModal = true;
            OK = new ButtonCommand(ExecuteOK, "OK") { IsDefault = true };
            Cancel = new ButtonCommand(ExecuteCancel, "Cancel") { IsCancel = true };
            Help = new ButtonCommand(ExecuteHelp, "Help");
            ButtonCommands = new ObservableCollection<ButtonCommand> { OK, Cancel, Help };
            _dialog = CreateWindow();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ButtonCommand OK { get; protected set; }

        public ButtonCommand Cancel { get; protected set; }

        public ButtonCommand Help { get; protected set; }

        /// <summary>The buttons of the dialog, left to right.</summary>
        public IList<ButtonCommand> ButtonCommands { get; private set; }

        public HelpBooks HelpBook { get; set; }

        public string HelpFile { get; set; }

        /// <summary>True (the default) when Show waits until the dialog closes.</summary>
        public bool IsModal { get; set; }

        /// <summary>The result the dialog closed with: true for OK.</summary>
        public bool DialogResult { get; private set; }

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                _dialog.DialogContent = value;
                FirePropertyChanged("Content");
            }
        }

        /// <summary>What the dialog shows left of its buttons.</summary>
        public object InfoContent
        {
            get { return _dialog.InfoContent; }
            set { _dialog.InfoContent = value; }
        }

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                _dialog.Title = value ?? string.Empty;
                FirePropertyChanged("Title");
            }
        }

        public Window Owner
        {
            get { return owner; }
            set
            {
                owner = value;
                if (value != _dialog) _dialog.Owner = value;
            }
        }

        public ImageSource Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                _dialog.Icon = value;
            }
        }

        public double Width
        {
            get { return width; }
            set
            {
                width = value;
                _dialog.Width = value;
            }
        }

        public double Height
        {
            get { return height; }
            set
            {
                height = value;
                _dialog.Height = value;
            }
        }

        public double MinHeight
        {
            get { return _dialog.MinHeight; }
            set { _dialog.MinHeight = value; }
        }

        public double MinWidth
        {
            get { return _dialog.MinWidth; }
            set { _dialog.MinWidth = value; }
        }

        public SizeToContent SizeToContent
        {
            get { return sizeToContent; }
            set
            {
                sizeToContent = value;
                _dialog.SizeToContent = value;
            }
        }

        /// <summary>Shows the dialog. A modal dialog returns whether it closed with OK, a modeless one true.</summary>
        public virtual bool Show()
        {
            if (closed)
            {
                _dialog = CreateWindow();
                closed = false;
                disposed = false;
            }
            if (IsModal)
            {
                bool? result = _dialog.ShowDialog();
                return result == true;
            }
            _dialog.Show();
            return true;
        }

        public void Close()
        {
            Close(false);
        }

        /// <summary>Closes the dialog with the given result (true for OK).</summary>
        public void Close(bool dialogResult)
        {
            DialogResult = dialogResult;
            if (closed) return;
            if (IsModal && _dialog.IsVisible)
            {
                try
                {
                    _dialog.DialogResult = dialogResult;
                    return;
                }
                catch (InvalidOperationException)
                {
                    // Shown modeless after all: close it plainly.
                }
            }
            _dialog.Close();
        }

        /// <summary>Frees what the dialog holds even if it never closed.</summary>
        public void ForceDispose()
        {
            if (disposed) return;
            disposed = true;
            Dispose();
        }

        protected virtual void ExecuteOK()
        {
            Close(true);
        }

        protected virtual void ExecuteCancel()
        {
            Close(false);
        }

        protected virtual void ExecuteHelp()
        {
            IHelpPresenter help = container != null && container.IsRegistered<IHelpPresenter>()
                ? container.Resolve<IHelpPresenter>()
                : new HelpPresenter();
            help.Book = HelpBook;
            help.File = HelpFile;
            help.Show();
        }

        /// <summary>Runs once the window has closed; frees what the dialog holds.</summary>
        protected virtual void Dispose()
        {
        }

        /// <summary>The window of the dialog, e.g. to own the message boxes it shows.</summary>
        protected Window AsWindow()
        {
            return _dialog;
        }

        protected void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private DialogWindow CreateWindow()
        {
            var window = new DialogWindow();
            window.SetButtons(ButtonCommands);
            window.Title = title ?? string.Empty;
            window.DialogContent = content;
            if (owner != null) window.Owner = owner;
            if (icon != null) window.Icon = icon;
            window.Width = width;
            window.Height = height;
            window.SizeToContent = sizeToContent;
            window.Closed += (s, e) =>
            {
                closed = true;
                window.DialogContent = null;
                ForceDispose();
            };
            return window;
        }
    }
}
