/*
 * Holds two color dialogs. ColorChooserDialogPresenter wraps a diagram color chooser in a dialog,
 * shows its view, and passes DefaultColor and SelectedColor straight through to it.
 * NodeColorDialogPresenter holds fill and border colors plus their defaults, and each one raises
 * PropertyChanged when set. It offers three commands: two open a standard color picker and store
 * the picked color, and the third copies the defaults back into the current colors.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.NodeColorDialogView
{
    #region NodeColorDialogPresenter
    public class ColorChooserDialogPresenter : AbstractDialogPresenter, IColorChooserDialogPresenter
    {
        #region Fields

        private PFDDiagram.ColorChooserView.IColorChooserPresenter pfdColorPresenter;

        #endregion

        public ColorChooserDialogPresenter(IUnityContainer container, PFDDiagram.ColorChooserView.IColorChooserPresenter colorPresenter)
            : base(container)
        {
            // The wrapped presenter owns the color state, and this class keeps none of its own.
            this.pfdColorPresenter = colorPresenter;

            this.Content = pfdColorPresenter.View;
            Height = 253;
            Width = 320;

            Help.Visibility = System.Windows.Visibility.Collapsed;
        }


        #region IColorChooserPresenter

        /// <summary>
        /// Both properties read and write the wrapped presenter, so a value set here is the value
        /// it holds.
        /// </summary>
        public PFDDiagram.Shapes.BackgroundNodeColor DefaultColor
        {
            get { return pfdColorPresenter.DefaultColor; }
            set { pfdColorPresenter.DefaultColor = value; }
        }

        public PFDDiagram.Shapes.BackgroundNodeColor SelectedColor
        {
            get { return pfdColorPresenter.SelectedColor; }
            set { pfdColorPresenter.SelectedColor = value; }
        }



        #endregion
    }

    public class NodeColorDialogPresenter : AbstractDialogPresenter, INotifyPropertyChanged
    {
        #region Fields
        private IUnityContainer container;

        private INodeColorDialogView view;
        private IMessageBoxService msgSvc;

        private System.Drawing.Color backgroundColor;
        private System.Drawing.Color borderColor;

        private System.Drawing.Color defaultBackgroundColor;
        private System.Drawing.Color defaultBorderColor;

        #endregion

        #region Properties

        /// <summary>
        /// Raises the change notice on every set, even when the value is unchanged.
        /// </summary>
        public System.Drawing.Color BackgroundColor
        {
            get
            {
                return backgroundColor;
            }
            set
            {
                backgroundColor = value;

                FirePropertyChanged("BackgroundColor");
            }
        }

        public System.Drawing.Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;

                FirePropertyChanged("BorderColor");
            }
        }

        public System.Drawing.Color DefaultBackgroundColor
        {
            get
            {
                return defaultBackgroundColor;
            }
            set
            {
                defaultBackgroundColor = value;

                FirePropertyChanged("DefaultBackgroundColor");
            }
        }

        public System.Drawing.Color DefaultBorderColor
        {
            get
            {
                return defaultBorderColor;
            }
            set
            {
                defaultBorderColor = value;

                FirePropertyChanged("DefaultBorderColor");
            }
        }

        #endregion

        #region Commands
        public VisualCommand ChangeFillColor { get; private set; }
        public VisualCommand ChangeBorderColor { get; private set; }
        public VisualCommand DefaultColors { get; private set; }
        #endregion

        public NodeColorDialogPresenter(IUnityContainer container, INodeColorDialogView view, IMessageBoxService msgSvc)
            : base(container)
        {

            this.container = container;
            this.view = view;
            this.msgSvc = msgSvc;

            Content = this.view;
            Title = "Node Color";

            InitCommands();

            // Set last, so the commands already exist when the view gets this presenter as its
            // context.
            this.view.Model = this;
        }

        private void InitCommands()
        {
            // Both change commands carry the caption "Change". They differ only in which color
            // their handler writes.
            ChangeFillColor = new VisualCommand(ExecuteChangeBackgroundColor, "Change");
            ChangeFillColor.IsEnabled = true;

            ChangeBorderColor = new VisualCommand(ExecuteChangeBorderColor, "Change");
            ChangeBorderColor.IsEnabled = true;

            DefaultColors = new VisualCommand(ExecuteDefaultColors, "Default Colors");
            DefaultColors.IsEnabled = true;

        }

        /// <summary>
        /// Shows a modal color picker. It returns the picked color on OK and null otherwise, so
        /// callers can tell "no choice" apart from a choice of any color.
        /// </summary>
        Nullable<System.Drawing.Color> GetChangeColor()
        {
            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
            System.Windows.Forms.IWin32Window ownerWindow = (System.Windows.Window.GetWindow(view as System.Windows.DependencyObject)) as System.Windows.Forms.IWin32Window;

            if (colorDialog.ShowDialog(ownerWindow) == System.Windows.Forms.DialogResult.OK)
            {
                return colorDialog.Color;
            }

            return null;
        }

        private void ExecuteChangeBackgroundColor()
        {
            Nullable<System.Drawing.Color> color = GetChangeColor();
            // A null result leaves the current color as it is, so cancelling the picker changes
            // nothing.
            if (color != null)
            {
                BackgroundColor = color.Value;
            }
        }

        private void ExecuteChangeBorderColor()
        {
            Nullable<System.Drawing.Color> color =  GetChangeColor();
            if (color != null)
            {
                BorderColor = color.Value;
            }
        }

        /// <summary>
        /// Goes through the property setters, so both colors raise PropertyChanged. If the defaults
        /// were never set, both colors become the default Color value, which is Color.Empty.
        /// </summary>
        private void ExecuteDefaultColors()
        {
            BackgroundColor = defaultBackgroundColor;
            BorderColor = defaultBorderColor;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the named property, and does nothing when no handler is
        /// attached.
        /// </summary>
        private void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
    #endregion

    /// <summary>
    /// Interaction logic for NodeColorDialogView.xaml
    /// </summary>
    public partial class NodeColorDialogView : UserControl, INodeColorDialogView
    {
        public NodeColorDialogView()
        {
            InitializeComponent();
        }

        public object Model
        {
            set
            {
                DataContext = value;
            }
        }
    }
}
