/*
 * Builds and shows a diagram of one database table, the tables linked to it, and lines between the
 * key columns that join them. Refresh turns the assigned ITable into NodePM shapes and LinkPM
 * shapes in dataModelDiagram.DiagramShapes, using dictionaries keyed by qualified table name and
 * by column pair so that no table or link is added twice. When showAllRelatedTables is set, it
 * also walks onward through the linked tables. The Loaded handler then finds the rendered node
 * views in the visual tree and places the main table and the tables named by its keys in two
 * columns. Zoom, print, save and selection calls are passed on to the slider and the diagram;
 * selections are reported upward as ITable objects. Commands should be set before Refresh, since
 * each NodePM copies DataContext when it is built.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DatabaseConnection.Models;
using FendeVel.Unity.DatabaseConnection.Shapes;

#endregion

namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
    /// <summary>
    ///     Interaction logic for DataModelTabView.xaml
    /// </summary>
    public partial class DataModelTabView : UserControl, IDataModelTabView
    {
        #region Fields and Properties

        /// <summary>
        /// Table the diagram centres on; Refresh and the Loaded layout both do nothing while it is
        /// null.
        /// </summary>
        private ITable model;
        /// <summary>
        /// Raised with the selected ITable objects whenever the diagram canvas selection changes.
        /// </summary>
        public event SelectionEventHandler SelectionChanged;

        #endregion

        #region Init
        /// <summary>
        ///     Initializes a new instance of the <see cref="DataModelTabView" /> class.
        /// </summary>
        public DataModelTabView()
        {
            model = null;

            InitializeComponent();

            // Subscribed after InitializeComponent because dataModelDiagram exists only once the
            // XAML has been loaded.
            dataModelDiagram.diagramCanvas.SelectionChanged += OnDiagramNodeSelectionChanged;
            Loaded += DataModelTabView_Loaded;
            // Keeps the inner diagram's DataContext in step with this control's, including when it
            // changes through the Commands setter.
            DataContextChanged += OnDataContextChanged;
        }

        #endregion

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            dataModelDiagram.DataContext = DataContext;
        }

        #region IDataModelTabView Members

        /// <summary>
        ///     Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        public ITable Model
        {
            get { return model; }
            set { model = value; }
        }

        /// <summary>
        ///     Sets the commands.
        /// </summary>
        /// <value>The commands.</value>
        public object Commands
        {
            // Setting DataContext raises DataContextChanged, so the same command object also
            // reaches dataModelDiagram.
            set { DataContext = value; }
        }

        /// <summary>
        ///     Refreshes the specified show all.
        /// </summary>
        /// <param name="onlyShowKey">if set to <c>true</c> [only show key].</param>
        /// <param name="showAllRelatedTables"></param>
        public void Refresh(bool onlyShowKey, bool showAllRelatedTables)
        {
            // Cleared first, so a null model leaves an empty diagram and no shapes survive from an
            // earlier call.
            dataModelDiagram.DiagramShapes.Clear();
            if (model == null)
            {
                return;
            }

            // Linked tables are loaded on demand; if they are still null after Refresh, only the
            // main node is added and the method returns before RefreshView.
            if (model.LinkedTables == null)
            {
                model.Refresh();
            }

            // Maps a qualified name such as "dbo.Orders", or "Orders" when the schema is empty, to
            // its node so each table is drawn once across the whole recursion.
            var tableMap = new Dictionary<string, NodePM>();
            // Keyed by the XOR of the two columns' hash codes; since XOR gives the same value in
            // either order, a link seen again from the other table is not added twice.
            var linkMap = new Dictionary<int, LinkPM>();

            var tablePm = new NodePM {Commands = DataContext, SchemaName = model.SchemaName, TableName = model.Name, Table=model};
            var strTableName = model.SchemaName;
            if (strTableName.Length > 0)
            {
                strTableName += ".";
            }
            strTableName += model.Name;
            tableMap[strTableName] = tablePm;

            foreach (IColumn col in model.Columns)
            {
                // With onlyShowKey, a column stays only if it is a primary key, foreign key or
                // indexed column.
                if (onlyShowKey && !col.PrimaryKey && !(col.ForeignKey || col.Indexed)) continue;
                var columnInfo = new TableColumnInfo(col.Name)
                {
                    ColumnType = col.DataType,
                    Indexed = col.Indexed,
                    PrimaryKey = col.PrimaryKey,
                    ForeignKey = col.ForeignKey
                };
                tablePm.Columns.Add(columnInfo);
            }
            dataModelDiagram.DiagramShapes.Add(tablePm);

            if (model.LinkedTables == null)
            {
                return;
            }

            // Adds the neighbours of the main table, and with showAllRelatedTables their
            // neighbours as well, before the diagram is redrawn.
            addLinkedTable(onlyShowKey, showAllRelatedTables, model, tableMap, linkMap, tablePm);
            dataModelDiagram.RefreshView();
        }

        /// <summary>
        /// Adds a node for each table linked to mainTable that is not yet in tableMap, then a link
        /// for every column pair of any key between mainTable and that table. Recursion reaches
        /// only tables added during this call (needLoadList), and each name enters tableMap once,
        /// so the walk stops even when tables link to each other in cycles.
        /// </summary>
        private void addLinkedTable(bool onlyShowKey, bool showAllRelatedTables, ITable mainTable, Dictionary<string, NodePM> tableMap, Dictionary<int, LinkPM> linkMap, NodePM mainNode)
        {
            // Collects only the tables first added here, so tables already in the diagram are not
            // expanded again.
            IList<ITable> needLoadList = new List<ITable>();
            foreach (ITable linkedTable in mainTable.LinkedTables)
            {
                var strTableName = linkedTable.SchemaName;
                if (strTableName.Length > 0)
                {
                    strTableName += ".";
                }
                strTableName += linkedTable.Name;
                NodePM linkedNode = null;
                if (!tableMap.ContainsKey(strTableName))
                {
                    needLoadList.Add(linkedTable);
                    linkedNode = new NodePM();
                    tableMap.Add(strTableName, linkedNode);

                    linkedNode.Commands = DataContext;
                    linkedNode.SchemaName = linkedTable.SchemaName;
                    linkedNode.TableName = linkedTable.Name;
                    linkedNode.Table = linkedTable;

                    foreach (IColumn col in linkedTable.Columns)
                    {
                        // Same key-column filter as for the main table.
                        if (onlyShowKey && !col.PrimaryKey && !col.ForeignKey && !col.Indexed) continue;
                        var columnInfo = new TableColumnInfo(col.Name)
                        {
                            ColumnType = col.DataType,
                            Indexed = col.Indexed,
                            PrimaryKey = col.PrimaryKey
                        };
                        // In linked tables the ForeignKey flag is copied only for columns that are
                        // not primary keys.
                        if (!col.PrimaryKey)
                        {
                            columnInfo.ForeignKey = col.ForeignKey;
                        }
                        linkedNode.Columns.Add(columnInfo);
                    }
                    dataModelDiagram.DiagramShapes.Add(linkedNode);
                }
                else
                {
                    // Table already in the diagram: its existing node is reused so links point to
                    // the same column objects.
                    linkedNode = tableMap[strTableName];
                }


                // Both the keys that point at mainTable and the keys mainTable holds are searched,
                // so links are drawn whichever side owns the key.
                var keyList = new List<IKey>(mainTable.AssociatedForeignKeys);
                keyList.AddRange(mainTable.ForeignKeys);
                foreach (IKey key in keyList)
                {
                    if (key.SecondaryTable.SchemaName == linkedTable.SchemaName &&
                        key.SecondaryTable.Name == linkedTable.Name)
                    {
                        // Columns at the same index in PrimaryTableColumns and
                        // SecondaryTableColumns form one pair; the loop reads
                        // SecondaryTableColumns by the primary list's index.
                        for (int i = 0; i < key.PrimaryTableColumns.Count; i++)
                        {
                            var index1 = 0;
                            var index2 = 0;
                            // Finds each column's position in its node by name; if no name
                            // matches, the index keeps its starting value of 0.
                            for (int j = 0; j < mainNode.Columns.Count; j++)
                            {
                                if (mainNode.Columns[j].ColumnName == key.PrimaryTableColumns[i].Name)
                                {
                                    index1 = j;
                                    break;
                                }
                            }

                            for (int j = 0; j < linkedNode.Columns.Count; j++)
                            {
                                if (linkedNode.Columns[j].ColumnName == key.SecondaryTableColumns[i].Name)
                                {
                                    index2 = j;
                                    break;
                                }
                            }


                            // Since the indexes are either 0 or a found position, this check fails
                            // only when a node has no columns, for example when onlyShowKey
                            // filtered them all out.
                            if (index1 >= 0 && index1 < mainNode.Columns.Count && index2 >= 0 &&
                                index2 < linkedNode.Columns.Count)
                            {
                                var parentColumn = (TableColumnInfo) mainNode.Columns[index1];
                                var childColumn = (TableColumnInfo) linkedNode.Columns[index2];
                                if (!linkMap.ContainsKey(parentColumn.GetHashCode() ^ childColumn.GetHashCode()))
                                {
                                    var linkPm = new LinkPM();
                                    // The link listens to the parent column's right connection and
                                    // the child column's left connection, so it follows those
                                    // columns when they change.
                                    parentColumn.RightConnectChanged += linkPm.ParentPropertyChanged;
                                    childColumn.LeftConnectChanged += linkPm.ChildPropertyChanged;

                                    dataModelDiagram.DiagramShapes.Add(linkPm);
                                    linkMap.Add(parentColumn.GetHashCode() ^ childColumn.GetHashCode(), linkPm);
                                }
                            }
                        }
                    }
                }
            }

            if (showAllRelatedTables)
            {
                foreach (ITable table in needLoadList)
                {
                    var strTableName = table.SchemaName;
                    if (strTableName.Length > 0)
                    {
                        strTableName += ".";
                    }
                    strTableName += table.Name;

                    // Always present, because every table in needLoadList was added to tableMap
                    // above.
                    NodePM linkedNode = tableMap[strTableName];
                    // A table is loaded only if its linked tables are still null; a table whose
                    // load leaves them null is not expanded.
                    if (table.LinkedTables == null)
                    {
                        table.Refresh();
                    }
                    if (table.LinkedTables != null)
                    {
                        addLinkedTable(onlyShowKey, showAllRelatedTables, table, tableMap, linkMap, linkedNode);
                    }
                }
            }
        }
        /// <summary>
        ///     Handles the Loaded event of the DataModelTabView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void DataModelTabView_Loaded(object sender, RoutedEventArgs e)
        {
            // No visual children means the node views have not been built yet, so there is nothing
            // to measure or place.
            if (model == null || VisualTreeHelper.GetChildrenCount(this) == 0)
            {
                return;
            }

            // The main table goes at (30,30); other tables are stacked in a second column to its
            // right.
            double x = 30;
            double y = 30;
            double maxWidth = 0;
            double xRange = 0;
            double yRange = 0;

            // Positions are written to the NodePM, but sizes come from the rendered
            // DiagramNodeView, so the view has to be found in the visual tree.
            DiagramNodeView mainNodeView = FindTableNode(model.SchemaName, model.Name, this);

            if (mainNodeView == null)
            {
                return;
            }

            var mainNodePm = (NodePM) mainNodeView.DataContext;
            mainNodePm.PositionX = x;
            mainNodePm.PositionY = y;
            if (maxWidth < mainNodeView.ActualWidth)
            {
                maxWidth = mainNodeView.ActualWidth;
                xRange = x + maxWidth;
            }
            if (yRange < y + mainNodeView.ActualHeight)
            {
                yRange = y + mainNodeView.ActualHeight;
            }
            y += mainNodeView.ActualHeight + 20;
            // For example, a main node 200 wide moves the second column to x = 30 + 200 + 60 =
            // 290; if the node has not been measured yet, x stays at 30.
            if (maxWidth > 0)
            {
                x += (maxWidth + 60);
            }

            // The second column starts again at the top.
            y = 30;

            // Used as a set of qualified names, so a table joined by several keys is placed once.
            var tableMap = new Dictionary<string, int>();
            var keylist = new List<IKey>();
            if (model.AssociatedForeignKeys != null)
            {
                keylist.AddRange(model.AssociatedForeignKeys);
            }
            if (model.ForeignKeys != null)
            {
                keylist.AddRange(model.ForeignKeys);
            }
            foreach (IKey key in keylist)
            {
                var tablename = key.SecondaryTable.SchemaName;
                if (tablename.Length > 0)
                {
                    tablename += ".";
                }
                tablename += key.SecondaryTable.Name;

                if (!tableMap.ContainsKey(tablename))
                {
                    tableMap[tablename] = 1;
                }
            }

            foreach (KeyValuePair<string, int> item in tableMap)
            {
                string schemaname;
                string tablename;
                // A name with no schema part splits into one piece, giving an empty schema name as
                // in the keys built above.
                var names = item.Key.Split('.');
                if (names.Length == 2)
                {
                    schemaname = names[0];
                    tablename = names[1];
                }
                else
                {
                    schemaname = "";
                    tablename = names[0];
                }

                // Skips a key that refers back to the model table itself, which already has its
                // place.
                if (schemaname == model.SchemaName && tablename == model.Name)
                {
                    continue;
                }

                // Only tables named directly in the model's keys are placed here; tables added
                // deeper by addLinkedTable keep the positions their NodePM already has.
                DiagramNodeView tableNodeView = FindTableNode(schemaname, tablename, this);
                if (tableNodeView == null)
                {
                    continue;
                }

                var tableNodePm = (NodePM) tableNodeView.DataContext;
                tableNodePm.PositionX = x;
                tableNodePm.PositionY = y;
                if (xRange < x + tableNodeView.ActualWidth)
                {
                    xRange = x + tableNodeView.ActualWidth;
                }
                if (yRange < y + tableNodeView.ActualHeight)
                {
                    yRange = y + tableNodeView.ActualHeight;
                }
                // Each table sits 20 units below the previous one, e.g. heights 100 and 80 give
                // tops at 30 and 150.
                y += tableNodeView.ActualHeight + 20;
            }
        }

        /// <summary>
        ///     Finds the table node.
        /// </summary>
        /// <param name="schemaName">Name of the schema.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="parent">The parent.</param>
        /// <returns>DiagramNodeView.</returns>
        private DiagramNodeView FindTableNode(string schemaName, string tableName, DependencyObject parent)
        {
            // Searches depth first and returns the first DiagramNodeView whose NodePM matches both
            // schema and table name, or null if none does.
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is DiagramNodeView)
                {
                    var nodeView = child as DiagramNodeView;
                    var nodePm = (NodePM) nodeView.DataContext;
                    if (nodePm.SchemaName == schemaName && nodePm.TableName == tableName)
                    {
                        return nodeView;
                    }
                }

                DiagramNodeView target = FindTableNode(schemaName, tableName, child);

                if (target != null)
                {
                    return target;
                }
            }
            return null;
        }

        /// <summary>
        ///     Finds the visual child.
        /// </summary>
        /// <typeparam name="childItem"></typeparam>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        private childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            // Depth-first search that returns the first descendant of the requested type, or null.
            int count = VisualTreeHelper.GetChildrenCount(obj);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                {
                    return (childItem) child;
                }
                else
                {
                    childItem childOfstenew = FindVisualChild<childItem>(child);
                    if (childOfstenew != null)
                    {
                        return childOfstenew;
                    }
                }
            }
            return null;
        }

        /// <summary>
        ///     Prints the view.
        /// </summary>
        public void PrintView()
        {
            // Prints at the slider's current zoom, whereas SaveAs takes the zoom from its caller.
            dataModelDiagram.PrintView(zoomSlider.Value, "");
        }

        /// <summary>
        ///     Saves as.
        /// </summary>
        /// <param name="zoomValue">The zoom value.</param>
        public void SaveAs(double zoomValue)
        {
            dataModelDiagram.SaveAs(zoomValue);
        }

        /// <summary>
        ///     Zooms the reset.
        /// </summary>
        public void ZoomReset()
        {
            // A value of 1 stands for 100 percent.
            zoomSlider.Value = 1;
        }

        /// <summary>
        ///     Zooms the in.
        /// </summary>
        /// <param name="val">The val.</param>
        public void ZoomIn(int val)
        {
            // Zero or negative step counts do nothing; zooming out goes through ZoomOut instead.
            if (val <= 0)
            {
                return;
            }

            // Clamped at Maximum; for example Value 1.9, SmallChange 0.1, Maximum 2 and val 3
            // gives 2 rather than 2.2.
            if (zoomSlider.Value + (zoomSlider.SmallChange*val) >= zoomSlider.Maximum)
            {
                zoomSlider.Value = zoomSlider.Maximum;
                return;
            }

            zoomSlider.Value = zoomSlider.Value + zoomSlider.SmallChange*val;
        }

        /// <summary>
        ///     Zooms the out.
        /// </summary>
        /// <param name="val">The val.</param>
        public void ZoomOut(int val)
        {
            if (val <= 0)
            {
                return;
            }

            // Clamped at Minimum in the same way as ZoomIn.
            if (zoomSlider.Value - (zoomSlider.SmallChange*val) <= zoomSlider.Minimum)
            {
                zoomSlider.Value = zoomSlider.Minimum;
                return;
            }

            zoomSlider.Value = zoomSlider.Value - zoomSlider.SmallChange*val;
        }

        #endregion

        #region ISelectionProvider Members

        /// <summary>
        ///     Gets or sets the selected items.
        /// </summary>
        /// <value>The selected items.</value>
        public IList SelectedItems
        {
            get
            {
                // A new list is built on each read, holding the ITable of every selected node;
                // selected links and other items are skipped.
                IList selectedcol = new List<object>();
                INodePM tablePm = null;
                foreach (object obj in dataModelDiagram.diagramCanvas.SelectedItems)
                {
                    if (!(obj is DiagramNodeView)) continue;
                    if ((tablePm = (obj as DiagramNodeView).DataContext as INodePM) != null)
                    {
                        selectedcol.Add(tablePm.Table);
                    }
                }
                return selectedcol;
            }
            // The list is handed to the canvas unchanged, so it holds canvas items rather than the
            // ITable objects the getter returns.
            set { dataModelDiagram.diagramCanvas.SelectedItems = value; }
        }

        /// <summary>
        ///     Called when [diagram node selection changed].
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The <see cref="FendeVel.Unity.Common.SelectionEventArgs" /> instance containing the event data.</param>
        private void OnDiagramNodeSelectionChanged(object source, SelectionEventArgs e)
        {
            // Copied to a local so that a handler removed on another thread between the check and
            // the call does not cause a null call.
            SelectionEventHandler handler = SelectionChanged;

            if (handler != null)
            {
                // Subscribers get the translated table list instead of the canvas's own selection.
                var eargs = new SelectionEventArgs(SelectedItems);

                handler(this, eargs);
            }
        }

        #endregion

        /// <summary>
        ///     Handles the MouseWheel event of the zoom_OnMouseWheel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseWheelEventArgs" /> instance containing the event data.</param>
        private void zoom_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // One step per wheel event whatever its size; a zero delta counts as zooming out.
            if (e.Delta > 0)
            {
                ZoomIn(1);
            }
            else
            {
                ZoomOut(1);
            }
        }
    }
}
