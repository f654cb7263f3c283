/*
 * Editable item contract that combines IEditableObject's begin, end and cancel editing with
 * IDataErrorInfo validation, and adds separate commit and cancel events.
 */
using System;
using System.ComponentModel;
namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    public delegate void CommitEditEventHandler(object sender, EventArgs e);
    public delegate void CancelEditEventHandler(object sender, EventArgs e);
    public interface IEditableItemPM : IEditableObject, IDataErrorInfo
    {
        event CommitEditEventHandler CommitEditEvent;
        event CancelEditEventHandler CancelEditEvent;
    }
}
