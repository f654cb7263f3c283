using FendeVel.Unity.Common.Views.AbstractDialog;

namespace FendeVel.Unity.Common.Views.Message
{
    /// <summary>A dialog asking for one value.</summary>
    public interface IMessagePromptDialogPresenter : IAbstractDialogPresenter
    {
        string Label { get; set; }
        string Text { get; set; }
        bool IsMultipleLines { get; set; }
    }
}
