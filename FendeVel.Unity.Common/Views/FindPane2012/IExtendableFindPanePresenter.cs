namespace FendeVel.Unity.Common.Views.FindPane2012
{
    /// <summary>
    /// A find pane that is given what it searches after it is made.
    /// </summary>
    public interface IExtendableFindPanePresenter : IFindPanePresenter
    {
        ISearchable Searchable { get; set; }
    }
}
