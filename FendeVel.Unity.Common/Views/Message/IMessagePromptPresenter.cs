namespace FendeVel.Unity.Common.Views.Message
{
    /// <summary>A label and a text box for a value the user types.</summary>
    public interface IMessagePromptPresenter
    {
        object View { get; }
        string Label { get; set; }
        string Text { get; set; }
        bool IsMultipleLines { get; set; }
    }
}
