using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media;
using FendeVel.Unity.DatabaseConnection.Models;
using System.Windows;

namespace FendeVel.Unity.DatabaseConnection.Shapes
{
    /// <summary>
    /// Interaction logic for DiagramNodeView.xaml
    /// </summary>
    public partial class DiagramNodeView : UserControl
    {
        public DiagramNodeView()
        {
            InitializeComponent();
            // Starts with the unselected look of a gray 1px border.
            SetSelectStatus(false);
            
            DataContextChanged += new DependencyPropertyChangedEventHandler(DiagramNodeView_DataContextChanged);

            // Selection changes the border thickness and so the size, which has to move the link
            // end points.
            SizeChanged += new SizeChangedEventHandler(OnSizeChanged);
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            //For the first render, we will not have table column info.
            if (DataContext as NodePM != null)
            {
                // A size change moves the column rows, so their connect points are recomputed.
                UpdateConnectionPoints();
            }
        }

        // If changes occur to the node: position changes, size changes (i.e. selections)
        // You have to update the connection points or the links wont track properly.
        void DiagramNodeView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Subscribes to the new context only if it raises PropertyChanged.
            INotifyPropertyChanged notifyChange = DataContext as INotifyPropertyChanged;
            if (notifyChange != null)
                notifyChange.PropertyChanged += OnNodeLocationChanged;
        }

        // When the node location changes, we need to update the connection points
        // so that the links update.
        void OnNodeLocationChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PositionX" || e.PropertyName == "PositionY")
            {
                UpdateConnectionPoints();
            }
        }

        // This updates the column node connection points of the node when some change occurs
        // thus changing the models connection points.  The Links hear the model change and update accordingly.
        public void UpdateConnectionPoints() 
        { 
            NodePM nodeInfo = DataContext as NodePM;
            if (nodeInfo == null)
            {
                return;
            }

            int columns = tableColumns.Items.Count;
            for (int ii = 0; ii < columns; ii++)
            {
                // Returns null for rows whose container is not generated yet; those columns keep
                // their previous points.
                ListBoxItem container = (ListBoxItem)tableColumns.ItemContainerGenerator.ContainerFromIndex(ii);

                if (container != null)
                {
                    TableColumnInfo tci = (TableColumnInfo)container.DataContext;
                    // Row offset within this node, added to the node's canvas position below.
                    Point localPoint = container.TranslatePoint(new Point(0, 0), this); // Relative point of the element

                    // Update the left and right connect points for the column.
                    tci.LeftConnectPoint = new Point(nodeInfo.PositionX, localPoint.Y + nodeInfo.PositionY + container.ActualHeight / 2);
                    // Links attach at the vertical middle of a row. Example: a node at (100,50)
                    // with width 200 and a row at local y 30 with height 20 gives left (100,90)
                    // and right (300,90).
                    tci.RightConnectPoint = new Point(this.ActualWidth + nodeInfo.PositionX, localPoint.Y + nodeInfo.PositionY + container.ActualHeight / 2);
                }

            }
        }

        // Sets the highlight of the node depending on whether it is selected.
        public void SetSelectStatus(bool isSelected)
        {
            // Selected means a blue 2px border and a stroked background; unselected means a gray
            // 1px border and no stroke.
            if (isSelected == true) 
            {
                // Your Node is selected.
                SolidColorBrush selectBrush = new SolidColorBrush(Colors.Blue); 

                frameBorder.BorderBrush = selectBrush;
                frameBorder.BorderThickness = new Thickness(2);

                nodeBackground.StrokeThickness = 1;
            }
            else 
            {
                // Your Node is not selected.
                SolidColorBrush unselectBrush = new SolidColorBrush(Colors.Gray);

                frameBorder.BorderBrush = unselectBrush;
                frameBorder.BorderThickness = new Thickness(1);

                nodeBackground.StrokeThickness = 0;
            }
        } 

    }

}
