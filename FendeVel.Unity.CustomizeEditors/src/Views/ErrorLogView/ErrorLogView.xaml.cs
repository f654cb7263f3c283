/*
 * Code-behind for the error log user control; its constructor only loads the markup.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.ErrorLogView
{
using System.Windows;
using System.Windows.Controls;

public partial class ErrorLogView:UserControl, IErrorLogView
{
    public ErrorLogView()
    {
        this.InitializeComponent();
    }
}
}
