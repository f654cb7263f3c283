namespace FendeVel.Unity.Common.Views.VariablesView
{
    /// <summary>
    /// Plain host of a variables view bound to itself.
    /// </summary>
    public class VariablesPresenter : IVariablesPresenter
    {
        public VariablesPresenter(IVariablesView view)
        {
            View = view;
            view.Model = this;
        }

        public IVariablesView View { get; private set; }
    }
}
