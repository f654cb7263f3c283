using FendeVel.Unity.Common.Views.AbstractDialog;
using Unity;

namespace FendeVel.Unity.Common.Views.Message
{
    /// <summary>
    /// Dialog asking for one value; the prompt's text is the answer when the dialog closes with OK.
    /// </summary>
    public class MessagePromptDialogPresenter : AbstractDialogPresenter, IMessagePromptDialogPresenter
    {
        private IMessagePromptPresenter _prompt;

        public MessagePromptDialogPresenter(IUnityContainer container, IMessagePromptPresenter prompt)
            : base(container)
        {
            _prompt = prompt;
            Content = prompt.View;
        }

        public string Label
        {
            get { return _prompt.Label; }
            set { _prompt.Label = value; }
        }

        public string Text
        {
            get { return _prompt.Text; }
            set { _prompt.Text = value; }
        }

        public bool IsMultipleLines
        {
            get { return _prompt.IsMultipleLines; }
            set { _prompt.IsMultipleLines = value; }
        }
    }
}
