/*
 * Property-item view around a combo box named Chooser; the presentation model goes to the base
 * view, and DisplayMemberPath is forwarded straight to that combo box.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.Controls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls
{
    /// <summary>
    /// Interaction logic for ComboBoxLabelControl.xaml
    /// </summary>
    public partial class ComboBoxLabelControl : PropertyItemViewBase
    {
        public ComboBoxLabelControl(IPropertyItemViewPM pm) 
            : base(pm)
        {
            InitializeComponent();
        }
        /// <summary>
        /// This property is write-only and has no backing state, so set it after construction, once
        /// InitializeComponent has created Chooser.
        /// </summary>
        public string DisplayMemberPath
        {
            set
            {
                this.Chooser.DisplayMemberPath = value;
            }
        }
    }
}
