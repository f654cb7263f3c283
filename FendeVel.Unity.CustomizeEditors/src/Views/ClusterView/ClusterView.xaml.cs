/*
 * Shows the cluster report in a DataGrid, shading consecutive rows of one Group alike and
 * switching the shade whenever the Group changes. A right-click hit-tests for the row under the
 * mouse and picks one of two layouts for the list's context menu. The presenter drives the control
 * through setters for the data context, the menu's commands and the find pane, and it listens to
 * the control's selection and double-click events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using FendeVel.Unity.Common;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.Common.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.ClusterView 
{
    public partial class ClusterView : UserControl, IClusterView, ISelectionProvider 
    {

        #region Event

        public event EventHandler DoubleClickOnRow;

        #endregion Event


        #region View构造函数

        /// <summary>
        /// FindResource throws if either band brush resource is not found, so both must be in scope
        /// when the control is built.
        /// </summary>
        public ClusterView() {
            InitializeComponent();

            brushBack = (Brush)this.FindResource("UnityDataGridBackgroundBrush");
            brushAlternating = (Brush)this.FindResource("UnityDataGridAlternatingRowBrush");

            Loaded += OnLoaded;

            DGReportData.MouseRightButtonDown += this.OnListMouseRightButtonDown;
        }

        /// <summary>
        /// Selects the first row when the grid starts with no selection.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e) {
            if (DGReportData.SelectedIndex == -1) {
                DGReportData.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The shade flips each time a loaded row's Group differs from the previous loaded row's.
        /// brushLast starts null, so the first group gets brushBack. For example, groups 1,1,2,3
        /// get back, back, alternating, back. The banding follows the order in which rows are
        /// loaded.
        /// </summary>
        private void DGReportData_LoadingRow(object sender, DataGridRowEventArgs e) {
            DataGridRow row = e.Row;

            if (((IReportItem)e.Row.Item).Group != strLastGroupNum.ToString()) {
                strLastGroupNum = ((IReportItem)e.Row.Item).Group;

                {
                    if (brushLast == brushBack) {
                        brushLast = brushAlternating;
                    } else if (null == brushLast || brushLast == brushAlternating) {
                        brushLast = brushBack;
                    }
                }

            }

            row.Background = brushLast;
        }

        #endregion View构造函数

        #region IClusterView 成员

        private void OnReportMouseDoubleClick(object sender, MouseButtonEventArgs e) {
            if (DoubleClickOnRow != null) {
                DoubleClickOnRow(sender, e);
            }
        }

        private void OnReportSelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (SelectionChanged != null) {
                SelectionChanged(this, new SelectionEventArgs(this));
            }
        }

        /// <summary>
        /// The menu layout depends on the separators sitting at indexes 1 and 3. Any separators
        /// removed by the previous row click are inserted again first, so the index-based lines
        /// below address the same items on every click.
        /// </summary>
        private void OnListMouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            // 重新取下该项的数据
            if (DGReportData.Visibility == Visibility.Visible) {

                object whichItem = GetElementFromPoint(sender as ItemsControl, e.GetPosition(sender as ItemsControl));

                // 恢复SuperSeparator。
                if (isRemoveSuperSeparator) {
                    ((ContextMenu)this.CTXMenuOfList).Items.Insert(1, new SuperSeparator());
                    ((ContextMenu)this.CTXMenuOfList).Items.Insert(3, new SuperSeparator());
                    isRemoveSuperSeparator = false;
                }

                // On empty space, every menu item is shown except the first five.
                if (null == whichItem) {
                    foreach (Control cCtrl in ((ContextMenu)this.CTXMenuOfList).Items)
                        cCtrl.Visibility = System.Windows.Visibility.Visible;

                    ((Control)((ContextMenu)this.CTXMenuOfList).Items[0]).Visibility = Visibility.Collapsed;

                    ((Control)((ContextMenu)this.CTXMenuOfList).Items[1]).Visibility = Visibility.Collapsed;

                    ((Control)((ContextMenu)this.CTXMenuOfList).Items[2]).Visibility = Visibility.Collapsed;

                    ((Control)((ContextMenu)this.CTXMenuOfList).Items[3]).Visibility = Visibility.Collapsed;

                    ((Control)((ContextMenu)this.CTXMenuOfList).Items[4]).Visibility = Visibility.Collapsed;

                    return;
                }

                else{
                    // On a row, only items 0, 2 and 4 show. Then both separators are removed:
                    // after RemoveAt(1), the separator that was at 3 moves to 2, so [A,S,B,S,C]
                    // becomes [A,B,C].
                    foreach (Control cCtrl in ((ContextMenu)this.CTXMenuOfList).Items)
                        cCtrl.Visibility = Visibility.Collapsed;

                    ((Control)((ContextMenu)this.CTXMenuOfList).Items[0]).Visibility = Visibility.Visible;

                    ((Control)((ContextMenu)this.CTXMenuOfList).Items[2]).Visibility = Visibility.Visible;

                    ((Control)((ContextMenu)this.CTXMenuOfList).Items[4]).Visibility = Visibility.Visible;

                    ((ContextMenu)this.CTXMenuOfList).Items.RemoveAt(1);
                    ((ContextMenu)this.CTXMenuOfList).Items.RemoveAt(2);
                    isRemoveSuperSeparator = true;    //移除SuperSeparator 菜单分割条。
                    return;
                }
            }
        }

        /// <summary>
        /// Climbs the visual tree from the hit element until an ancestor maps to an item. It
        /// returns null when nothing is hit or when the climb reaches the ItemsControl itself.
        /// </summary>
        private Object GetElementFromPoint(ItemsControl itemsControl, Point point) {
            UIElement element = itemsControl.InputHitTest(point) as UIElement;
            while (element != null) {
                // This hit test stops when it hits the ItemsControl itself, so we return null.
                if (element == itemsControl)
                    return null;

                // See if the item exists from the element we hit.
                Object item = itemsControl.ItemContainerGenerator.ItemFromContainer(element);
                // ItemFromContainer returns DependencyProperty.UnsetValue for elements that are
                // not item containers, so those are skipped.
                if (!item.Equals(DependencyProperty.UnsetValue))
                    return item;

                // Move up the visual tree.
                element = (UIElement)VisualTreeHelper.GetParent(element);
            }

            return null;
        }

        #region property

        public object Model {
            set {
                this.DataContext = value;
            }
        }

        public DataGrid DGReportView {
            get {
                return DGReportData;
            }
            set {
            }
        }

        /// <summary>
        /// The presenter passes itself here, so the context menu binds to its commands.
        /// </summary>
        public object Commands {
            set {
                this.CTXMenuOfList.DataContext = value;
            }
        }

        public object FindPane {
            set {
                FindPaneRegion.Content = value;
            }
        }

        /// <summary>
        /// 控制是否显示“查找面板”
        /// </summary>
        public Boolean IsShowFindPane {
            set {
                if (value == true) {
                    FindPaneRegion.Visibility = Visibility.Visible;
                } else {
                    FindPaneRegion.Visibility = Visibility.Collapsed;
                }
            }
        }

        #endregion property

        #endregion IClusterView 成员

        #region ISelectionProvider 成员

        public event SelectionEventHandler SelectionChanged;

        public IList SelectedItems {
            get {
                return DGReportData.SelectedItems;
            }
            set {
            }
        }

        #endregion ISelectionProvider 成员

        #region Fields

        /// <summary>
        /// Shade given to the current group of loaded rows, alternating between the two resource
        /// brushes.
        /// </summary>
        private Brush brushLast;

        private Brush brushBack;

        private Brush brushAlternating;

        /// <summary>
        /// Group of the last loaded row. A different Group on the next row flips the shade.
        /// </summary>
        private String strLastGroupNum = "";
        /// <summary>
        /// True while the two menu separators are out of the menu, so the next right-click restores
        /// them.
        /// </summary>
        private Boolean isRemoveSuperSeparator = false;

        #endregion Fields
    }
}
