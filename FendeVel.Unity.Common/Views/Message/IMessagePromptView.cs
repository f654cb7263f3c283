namespace FendeVel.Unity.Common.Views.Message
{
    public interface IMessagePromptView
    {
        object Model { get; set; }
    }
}
