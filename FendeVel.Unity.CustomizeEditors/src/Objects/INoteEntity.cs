/*
 * A note's text together with the user name and modify date, with property-change notification.
 */
using System;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public interface INoteEntity : INotifyPropertyChanged
    {
        string UserName { get; set; }
        DateTime ModifyDate { get; set; }
        string Note { get; set; }
    }
}
