using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.Common.Views.PortletsContainerView
{
    /// <summary>
    /// Lays portlets out in the details area: the left and right ones in two columns, the secondary ones below
    /// across both, each in a box headed by its header.
    /// </summary>
    public class PortletsContainerPresenter : IPortletsContainerPresenter
    {
        private readonly Grid view = new Grid();
        private IList<IPortletPresenter> portlets = new List<IPortletPresenter>();

        public PortletsContainerPresenter()
        {
            // Two equal columns for Left and Right in row 0, and row 1 for the Secondary portlets
            // across both.
            view.ColumnDefinitions.Add(new ColumnDefinition());
            view.ColumnDefinitions.Add(new ColumnDefinition());
            view.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            view.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        }

        public IList<IPortletPresenter> Portlets
        {
            get { return portlets; }
            set
            {
                // Null becomes an empty list, so Layout and Dispose never see null.
                portlets = value ?? new List<IPortletPresenter>();
                // Only setting the property lays out again; changes made to the returned list are
                // not shown until it is set again.
                Layout();
            }
        }

        public object View
        {
            get { return view; }
        }

        private void Layout()
        {
            // Rebuilt from scratch each time, so portlets dropped from the list also leave the
            // grid.
            view.Children.Clear();
            AddColumn(PortletsContainerSide.Left, 0, 0, 1);
            AddColumn(PortletsContainerSide.Right, 0, 1, 1);
            AddColumn(PortletsContainerSide.Secondary, 1, 0, 2);
        }

        private void AddColumn(PortletsContainerSide side, int row, int column, int span)
        {
            var panel = new StackPanel();
            // Null entries are skipped, and portlets keep their list order within a column.
            foreach (IPortletPresenter portlet in portlets.Where(p => p != null && p.Side == side))
            {
                panel.Children.Add(new GroupBox { Header = portlet.Header, Content = portlet.View, Margin = new Thickness(4) });
            }
            Grid.SetRow(panel, row);
            Grid.SetColumn(panel, column);
            Grid.SetColumnSpan(panel, span);
            view.Children.Add(panel);
        }

        public void Dispose()
        {
            // The views are taken out of the grid before their portlets are disposed.
            view.Children.Clear();
            foreach (IDisposable portlet in portlets.OfType<IDisposable>())
            {
                portlet.Dispose();
            }
            // Replaced, so a second Dispose finds nothing left to dispose.
            portlets = new List<IPortletPresenter>();
        }
    }
}
