/*
 * Shows a navigable pattern test result in one of two modes. In overall-score mode it rebuilds the
 * Wrapper grid as a read-only list of key/value rows. Otherwise it fills PatternContentRegion with
 * a sub-view chosen by the selected pattern's ViewKey, and then selects the first tree item once
 * containers exist. When the tree selection changes, the model's SelectedPatternPM is updated and
 * the sub-view is rebuilt. The field result is set by the Model setter and read by RefreshSubView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using FendeVel.Unity.Common.Controls.Tree;
using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult.TestResultView;
using Microsoft.Practices.Unity;
using System.Windows.Threading;
using System.Windows.Media.Effects;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    /// <summary>
    /// Interaction logic for PatternNavigableTestResultView.xaml
    /// </summary>
    public partial class PatternNavigableTestResultView : UserControl, ITestResultView
    {
        private IUnityContainer container;
        private IPatternNavigableTestResult result;

        public PatternNavigableTestResultView(IUnityContainer container)
        {
            InitializeComponent();

            this.container = container;
        }

        public object Model
        {
            set
            {
                this.DataContext = value;
                result = value as IPatternNavigableTestResult;
                // Overall-score mode builds a key/value form in Wrapper. Otherwise the SLNNav tree
                // and its content region are used.
                if(result.IsUseOverallScore)
                {
                    // With an empty ResultList, Wrapper keeps its existing children and rows,
                    // because Clear runs only when there is at least one pair.
                    if(result.ResultList.Count > 0)
                    {
                        this.Wrapper.Children.Clear();
                        this.Wrapper.RowDefinitions.Clear();
                        foreach(KeyValuePair<string, string> pair in result.ResultList)
                        {
                            // Each new row goes in before the last row definition, so the last row
                            // stays at the bottom. With 1 row the insert is at index 0, making 2,
                            // and the new controls go on row 1.
                            this.Wrapper.RowDefinitions.Insert(Math.Max(0, this.Wrapper.RowDefinitions.Count - 1), new
                                RowDefinition()
                                {
                                    Height = GridLength.Auto
                                });

                            // Key goes on the left in column 0, and the value goes in a read-only
                            // white text box in column 1.
                            Label label = new Label() { Content = pair.Key, Margin = new Thickness(0, 0, 5, 0) };
                            TextBox textBox = new TextBox()
                                {
                                    Text = pair.Value,
                                    HorizontalAlignment = HorizontalAlignment.Left,
                                    IsReadOnly = true,
                                    Background = new SolidColorBrush(Colors.White),
                                    MinWidth = 60
                                };

                            // Count - 1 gives each pair its own row, one per pair added so far;
                            // every row is Auto height, so the rows are interchangeable.
                            label.SetValue(Grid.RowProperty, Math.Max(0, this.Wrapper.RowDefinitions.Count - 1));
                            label.SetValue(Grid.ColumnProperty, 0);

                            textBox.SetValue(Grid.RowProperty, Math.Max(0, this.Wrapper.RowDefinitions.Count - 1));
                            textBox.SetValue(Grid.ColumnProperty, 1);

                            // The child index only sets the order within Children. Placement comes
                            // from the Grid.Row and Grid.Column values set above.
                            this.Wrapper.Children.Insert(Math.Max(0, this.Wrapper.RowDefinitions.Count - 1), label);
                            this.Wrapper.Children.Insert(Math.Max(0, this.Wrapper.RowDefinitions.Count - 1), textBox);
                        }
                    }
                }
                else
                {
                    // Shows content for the pattern already selected in the model, or collapses
                    // SLNNav when none is selected.
                    this.RefreshSubView();
                    // Queued at Render priority because tree item containers are generated after
                    // the items load. ContainerFromItem returns null until then, hence the null
                    // check. Selecting the item changes SLNNav.SelectedItem, the value
                    // OnSelectedItemChanged compares.
                    FocusDelegate fd = new FocusDelegate(() =>
                                {
                                    if (this.SLNNav.Items.Count > 0)
                                    {
                                        TreeViewItem item = this.SLNNav.ItemContainerGenerator.ContainerFromItem(this.SLNNav.Items[0]) as TreeViewItem;
                                        if (item != null)
                                        {
                                            item.IsSelected = true;
                                        }
                                    }
                                });
                    this.SLNNav.Dispatcher.BeginInvoke(fd, DispatcherPriority.Render, null);
                }
            }
        }

        /// <summary>
        /// Reads the model from DataContext, the same object the Model setter stored in result. It
        /// updates and rebuilds only when the tree's selection differs from SelectedPatternPM, so
        /// reselecting the current pattern does no work. A selection that is not a
        /// PatternTreeViewItemPM counts as null.
        /// </summary>
        void OnSelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            IPatternNavigableTestResult result   = this.DataContext as IPatternNavigableTestResult;
            if(result.SelectedPatternPM != this.SLNNav.SelectedItem as PatternTreeViewItemPM)
            {
                result.SelectedPatternPM = this.SLNNav.SelectedItem as PatternTreeViewItemPM;
                RefreshSubView();
            }
        }

        private void RefreshSubView()
        {
            // With no selected pattern, the whole navigation tree is collapsed rather than left
            // empty.
            if (result.SelectedPatternPM != null)
            {
                // The content's ViewKey is the registration name passed to the container, so each
                // content type picks its own IPatternContentView.
                IPatternContentView subView = container.Resolve<IPatternContentView>(result.SelectedPatternPM.Content.ViewKey);
                subView.Model = result.SelectedPatternPM.Content;
                this.PatternContentRegion.Content = subView;
            }
            else
            {
                this.SLNNav.Visibility = Visibility.Collapsed;
            }   
        }

      
        /// <summary>
        /// Parameterless delegate, so the lambda can be passed to Dispatcher.BeginInvoke, which
        /// takes a Delegate.
        /// </summary>
        private delegate void FocusDelegate();

    
        #region IDisposable Members

        public void Dispose()
        {
           
        }

        #endregion
    }

}
