/*
 * Gives hosts the variables view that a presenter drives.
 */
namespace FendeVel.Unity.Common.Views.VariablesView
{
    public interface IVariablesPresenter
    {
        IVariablesView View { get; }
    }
}
