namespace FendeVel.Unity.CustomizeEditors.Editor.DefinitionEditor
{
    using System.Windows.Controls;

    /// <summary>
    /// What the definition editor shows when docked elsewhere in the studio: its title, which follows the
    /// presenter it is given.
    /// </summary>
    public class DefinitionEditorDock : ContentControl
    {
        public object Model
        {
            get { return DataContext; }
            set
            {
                DataContext = value;
                if (value == null)
                {
                    Content = null;
                    return;
                }
                var title = new TextBlock();
                title.SetBinding(TextBlock.TextProperty, "Title");
                Content = title;
            }
        }
    }
}
