using System.Collections.Generic;
using System.Windows;

namespace FendeVel.Unity.Common.Views.Message
{
    /// <summary>A message with buttons of the caller's choosing; Show returns the index of the button pressed (-1 when closed).</summary>
    public interface IMessagePresenter
    {
        Window Owner { get; set; }

        string Title { get; set; }

        string Text { get; set; }

        IList<object> ButtonsContents { get; set; }

        int Show();
    }
}
