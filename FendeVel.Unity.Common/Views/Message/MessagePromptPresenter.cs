using System.ComponentModel;

namespace FendeVel.Unity.Common.Views.Message
{
    public class MessagePromptPresenter : IMessagePromptPresenter, INotifyPropertyChanged
    {
        private string _label;
        private string _text;
        private bool _isMultipleLines;

        public MessagePromptPresenter(IMessagePromptView view)
        {
            View = view;
            view.Model = this;
        }

        public object View { get; private set; }

        public string Label
        {
            get { return _label; }
            set { _label = value; OnPropertyChanged("Label"); }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; OnPropertyChanged("Text"); }
        }

        public bool IsMultipleLines
        {
            get { return _isMultipleLines; }
            set { _isMultipleLines = value; OnPropertyChanged("IsMultipleLines"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
