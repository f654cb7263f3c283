/*
 * Hosts locale detail tabs and republishes the control's visibility changes through its own
 * IsVisibleChanged event, which hides the inherited event of the same name. Callers add each tab
 * with a header and any content via AddTab, and Model sets the DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBLocaleDetailsView;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBLocaleDetailsView
{
    /// <summary>
    /// Interaction logic for QKBLocaleDetailsView.xaml
    /// </summary>
    public partial class QKBLocaleDetailsView : UserControl, IQKBLocaleDetailsView
    {
        public QKBLocaleDetailsView()
        {
            InitializeComponent();
            // The base qualifier subscribes to the inherited event rather than the new one
            // declared below.
            base.IsVisibleChanged += OnViewIsVisibleChanged;
        }

        private void OnViewIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisibleChanged != null)
            {
                // The DependencyPropertyChangedEventArgs cannot be passed as EventArgs, so
                // subscribers receive null args and must read IsVisible themselves.
                IsVisibleChanged(sender, null);
            }
        }

        #region IQKBLocaleDetailsView Members

        public object Model
        {
            set
            {
                DataContext = value;
            }
        }

        public void AddTab(string header, object view)
        {
            TabItem newTab = new TabItem();
            newTab.Header = header;
            newTab.Content = view;

            tabs.Items.Add(newTab);
        }

        #endregion

        #region IView Members

        /// <summary>
        /// Returns the inherited value unchanged.
        /// </summary>
        public new bool IsVisible
        {
            get
            {
                return base.IsVisible;
            }

        }

        public new event EventHandler IsVisibleChanged;

        #endregion
    }
}
