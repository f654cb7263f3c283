/*
 * Hosts a chooser for picking an entity: the view builds a ComboBoxLabelControl on the same
 * presentation model, places it inside the ChooserChontrol element, and sets it to show each
 * entry's Name.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Framework.UILogics.WPF.PropertyBrowser.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.SpecialPropertyItems.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;
using FendeVel.Unity.KnowledgeBases;
using FendeVel.Unity.KnowledgeBases.Monitors;
using FendeVel.Unity.KnowledgeBases.Events;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.WPF;
using FendeVel.Framework.Events;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls
{
    /// <summary>
    /// Interaction logic for EntityChooserEditView.xaml
    /// </summary>
    public partial class EntityChooserEditView : PropertyItemViewBase
    {
        private ComboBoxLabelControl chooser;

        public EntityChooserEditView(IEditableViewPM pm)
            : base(pm)
        {
            // This must run first, because ChooserChontrol exists only after the XAML has loaded.
            InitializeComponent();
            chooser = new ComboBoxLabelControl(pm);
            ChooserChontrol.Content = chooser;

            DisplayMemberPath = "Name";
        }

        /// <summary>
        /// This is a write-only pass-through to the chooser, so it can only be used after the
        /// constructor has created the chooser.
        /// </summary>
        public string DisplayMemberPath
        {
            set
            {
                chooser.DisplayMemberPath = value;
            }
        }
    }
}
