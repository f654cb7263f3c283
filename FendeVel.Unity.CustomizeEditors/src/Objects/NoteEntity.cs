/*
 * A note with author, modification time and text that raises PropertyChanged whenever a property
 * setter runs, so bound views refresh. The constructor writes the fields directly and raises no
 * events.
 */
using System;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class NoteEntity : INoteEntity, INotifyPropertyChanged
    {
        private string userName;
        private DateTime modifyDate;
        private string note;

        public NoteEntity(string userName, DateTime modifyDate, string note)
        {
            this.userName = userName;
            this.modifyDate = modifyDate;
            this.note = note;
        }

        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                FirePropertyChanged("UserName");
            }
        }

        /// <summary>
        /// Built by hand from the date parts, with no zero padding and without converting the
        /// 24-hour value: hour 14, minute 5 and second 9 render as 14:5:9 followed by PM.
        /// </summary>
        public string ModifyDateStr
        {
            get
            {
                return this.modifyDate.Month.ToString() + "//" + this.modifyDate.Day.ToString() + "//" + this.modifyDate.Year.ToString() + " " + this.modifyDate.Hour.ToString() + ":" + this.modifyDate.Minute.ToString() + ":" + this.modifyDate.Second.ToString() + " " + (this.modifyDate.Hour >= 12 ? "PM" : "AM");
            }
        }

        public DateTime ModifyDate
        {
            get { return modifyDate; }
            set
            {
                // ModifyDateStr is derived from this field, so both names are raised to refresh
                // anything bound to the formatted text.
                modifyDate = value;
                FirePropertyChanged("ModifyDate");
                FirePropertyChanged("ModifyDateStr");
            }
        }


        public string Note
        {
            get { return note; }
            set
            {
                note = value;
                FirePropertyChanged("Note");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check skips raising the event when no handler is attached.
        /// </summary>
        private void FirePropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
