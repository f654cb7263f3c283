namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    /// <summary>
    /// set the checkbox for some item
    /// </summary>
    public interface ICheckableItem
    {
        /// <summary>
        /// Checkbox state bound by the view.
        /// </summary>
        bool IsChecked { get; set; }
    }
}
