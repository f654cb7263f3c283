/*
 * Code-behind for the node properties panel, which swaps a cover for a tab control (properties and
 * note tabs) depending on whether a node is selected and whether it has properties. The view model
 * comes in through the Model setter as the DataContext, and the region manager is attached to this
 * control. When the note text box loses focus, or the user presses Ctrl+S in it, the text is
 * pushed into its binding source. A one-shot flag is also set so that the next read of
 * IsSelectedPropTab reports the note tab.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.CustomizeEditors.Views.PropertiesView
{
    /// <summary>
    /// Interaction logic for PropertiesView.xaml
    /// </summary>
    public partial class PropertiesView : UserControl, IPropertiesView
    {
        /// <summary>
        /// One-shot flag set when the note box loses focus or sees Ctrl+S, and cleared by the next
        /// IsSelectedPropTab read.
        /// </summary>
        private bool leavingFocuseFromNote;

        public PropertiesView()
        {
            InitializeComponent();
            // The handler pushes the note text to the source on Ctrl+S, so a save sees the typed
            // text and does not wait for the binding's own update trigger.
            this.NoteTextBox.PreviewKeyDown += this.OnNoteTextBoxPreviewKeyDown;
        }

        public object Model
        {
            set
            {
                this.DataContext = value;
            }
        }

        public bool HasNodeSelected
        {
            set
            {
                if (value)
                {
                    this.cover.Visibility = Visibility.Hidden;
                    this.tabControl.Visibility = Visibility.Visible;
                }
                else
                {
                    this.cover.Visibility = Visibility.Visible;
                    this.tabControl.Visibility = Visibility.Hidden;
                }
            }
        }

        public bool HasProperties
        {
            set
            {
                if (value)
                {
                    this.propTab.Visibility = Visibility.Visible;
                }
                else
                {
                    this.propTab.Visibility = Visibility.Hidden;
                    // With the properties tab hidden, the note tab is selected so a hidden tab is
                    // never left active.
                    this.IsSelectedPropTab = false;  
                }
            }
        }

        /// <summary>
        /// <c>true</c> means the PropTab is selected, otherwise the note tab is selected.
        /// This is for autochange purpose.
        /// If user's last selection is Note, and he or she selects a new node, the Note tab will be automatically selected.
        /// </summary>
        public bool IsSelectedPropTab
        {
            get
            {
                // The first read after leaving the note box returns false and resets the flag,
                // whatever tab is actually selected; later reads go back to reflecting the tab
                // control.
                if (this.leavingFocuseFromNote)
                {
                    this.leavingFocuseFromNote = false;
                    return false;
                }

                return this.tabControl.SelectedItem == this.propTab;
            }

            set
            {
                if (value)
                {
                    this.tabControl.SelectedItem = this.propTab;
                }
                else
                {
                    this.tabControl.SelectedItem = this.noteTab;
                }
            }
        }

        public IRegionManager RegionManager
        {
            set
            {
                // Stores the manager as an attached property on this control, so the getter reads
                // back whatever was last set here.
                Microsoft.Practices.Composite.Presentation.Regions.RegionManager.SetRegionManager(this, value);
            }
            get
            {
                return Microsoft.Practices.Composite.Presentation.Regions.RegionManager.GetRegionManager(this);
            }
        }

        public void FocusUI()
        {
            this.FocusNoteText();
        }

        private void FocusNoteText()
        {
            if (this.IsEnabled)
            {
                // Focus is queued at Render priority so it runs after pending layout and render
                // work, when the text box can take focus; nothing happens while the control is
                // disabled.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Render,
                (ThreadStart)(() =>
                {
                    this.NoteTextBox.Focus();
                }));
            }
        }

        private void OnNoteTextBoxPreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.NoteTextBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();

            // If coming from Note the expected control in autotab is Node, like NewNode dialog box.
            this.leavingFocuseFromNote = true;
        }

        private void OnNoteTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The modifier test is an exact match, so Ctrl+Shift+S does not trigger it; the key
            // event is not marked handled and still travels on.
            if (e.Key == Key.S && Keyboard.Modifiers == ModifierKeys.Control)
            {
                this.NoteTextBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();

                // If coming from Note the expected control in autotab is Node, like NewNode dialog box.
                this.leavingFocuseFromNote = true;
            }
        }
    }
}
