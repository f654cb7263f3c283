using System.Windows.Controls;

namespace FendeVel.Unity.Common.Views.Message
{
    public partial class MessagePromptView : UserControl, IMessagePromptView
    {
        public MessagePromptView()
        {
            InitializeComponent();
        }

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
