/*
 * Pairs an error log view with a fixed header: View returns the view given to the constructor
 * unchanged, Header is the text "Error Log", and assigning ActiveItem has no effect.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.ErrorLogView
{
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.View;


public class ErrorLogPresenter : IErrorLogPresenter
{
    private IErrorLogView view;

    public ErrorLogPresenter(IErrorLogView view)
    {
        this.view = view;
    }

    public IEntity ActiveItem
    {
        set
        {
        }
    }

    public object Header
    {
        get
        {
            return "Error Log";
        }
    }

    public object View
    {
        get
        {
            return this.view;
        }
    }
}
}
