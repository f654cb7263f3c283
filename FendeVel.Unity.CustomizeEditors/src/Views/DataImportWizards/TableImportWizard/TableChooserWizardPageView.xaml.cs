/*
 * Hosts the connection tree for picking a table. DataContext serves as the model, and tree
 * selection changes are re-raised as SelectionChanged, carrying the tree's current selection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Visuals;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.TableImportWizard
{
    public partial class TableChooserWizardPageView : UserControl
    {
        public TableChooserWizardPageView()
        {
            InitializeComponent();
        }

        public event SelectionEventHandler SelectionChanged;

        public Object Model
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        public object SelectedItem
        {
            get { return connectionsTree.SelectedItem; }
        }
        
        /// <summary>
        /// Raised only when there is a subscriber. The argument is read from the tree at event time
        /// rather than from the event's NewValue.
        /// </summary>
        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new SelectionEventArgs(SelectedItem));
            }
        }
    }

}
