/*
 * Holds one row of the standard editor as a bindable wrapper around an EntryPM. Data, Standard and
 * Comments read and write straight through to that entry and raise PropertyChanged. Setting Data
 * or Standard also re-evaluates the attached confirm command. Setting Standard also compares the
 * new value with OldStandard to decide whether the change-others option may be used. One
 * constructor edits an existing entry and builds its choice list from the entry list; the other
 * starts a new entry from a given standard and a ready list of choices.
 */
using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Entity;
using System.Collections.ObjectModel;
using FendeVel.Unity.CustomizeEditors.EntityModels;
using FendeVel.Unity.CustomizeEditors.Views.SchemeStandardsView;
using FendeVel.Framework.Commands;
using FendeVel.Entity.DQMConverters;
namespace FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView
{
    /// <summary>
    /// DisplayMixture标准行项类
    /// </summary>
    public class EntryMakerItem : INotifyPropertyChanged
    {
        /// <summary>
        /// The wrapped entry, which holds the real values. Every pass-through property reads and
        /// writes it, so it must be assigned before any of them is used; both constructors do so.
        /// </summary>
        private EntryPM editEntry = null;
        private bool isEnableCBChangeOther = false;
        private string oldStandard = null;
        private string lastEnteredValue2;
        public string Data { get { return editEntry.Data; }
            set
            {
                editEntry.Data = value;      
                // Confirm is enabled only while both Standard and Data are non-empty. While
                // BtnAttachConfirm is null nothing is re-evaluated, so a command assigned later
                // keeps its own state until the next Data or Standard change.
                if (BtnAttachConfirm != null)
                {
                    if (string.IsNullOrEmpty(editEntry.Standard) || string.IsNullOrEmpty(editEntry.Data))
                    {
                        BtnAttachConfirm.IsEnabled = false;
                    }
                    else
                    {
                        BtnAttachConfirm.IsEnabled = true;
                    }
                }
                this.FirePropertyChanged("Data");
            } }
        public ObservableCollection<VisibleText> Standards { get; set; }
        /// <summary>
        /// 可以用来去除添加标准的时候已存在的标准项
        /// </summary>
        public IEnumerable<EntryPM> ListPM { get; set; }
        /// <summary>
        /// 修改前标准
        /// </summary>
        public string OldStandard
        {
            get { return oldStandard; }
            set
            {
                oldStandard = value;
                this.FirePropertyChanged("OldStandard");
            }
        }

        /// <summary>
        /// 选择的标准
        /// </summary>
        public string Standard { get { return editEntry.Standard; }
            set { 
                editEntry.Standard = value;
                // A change counts only against a known OldStandard. With OldStandard "A", setting
                // "B" turns the option on and setting "A" again turns it off; with OldStandard
                // null it stays off whatever is set.
                if (oldStandard!=null && oldStandard!=value)
                {
                    IsEnableCBChangeOther = true;
                }
                else
                {
                    IsEnableCBChangeOther = false;
                }
                if (BtnAttachConfirm != null)
                {
                    if (string.IsNullOrEmpty(editEntry.Standard) || string.IsNullOrEmpty(editEntry.Data))
                    {
                        BtnAttachConfirm.IsEnabled = false;
                    }
                    else
                    {
                        BtnAttachConfirm.IsEnabled = true;
                    }
                }
                FirePropertyChanged("Standard");
            } }
        public string Comments { get { return editEntry.Comments; } set { editEntry.Comments = value; FirePropertyChanged("Comments");  }  }
        /// <summary>
        /// 改变其他文本
        /// </summary>
        public string ChangeOtherText { get; set; }
        /// <summary>
        /// Write-only: it formats ChangeOtherText from the current Standard, so Standard must be
        /// set first. With Standard "X" and a value of 3 the text reads Change standard for other
        /// 'X' entries (3). ChangeOtherText is a plain auto-property and raises no notification.
        /// </summary>
        public int CountOfOthers
        {
            set
            {
                ChangeOtherText = string.Format("Change standard for other '{0}' entries ({1})", this.Standard, value.ToString());
            }
        }
        public bool IsEnableCBChangeOther
        {
            get { return isEnableCBChangeOther; }
            set { isEnableCBChangeOther = value; FirePropertyChanged("IsEnableCBChangeOther"); }
        }
        public ButtonCommand BtnAttachConfirm { get; set; }
        /// <summary>
        /// 标准列表编辑查找器的最终选择值 ,没什么实际用处，因为DataGridAutoComboCellItem中的处理有点乱
        /// </summary>
        public string LastEnteredValue2
        {
            get { return lastEnteredValue2; }
            set
            {
                // Keeps the value only if some item in Standards has exactly that Text, and stores
                // an empty string otherwise. With A and B listed, setting C stores an empty
                // string. No change notification is raised.
                lastEnteredValue2 = "";
                foreach (VisibleText str in Standards)
                {
                    if (str.Text==value)
                    {
                        lastEnteredValue2 = value;
                        break;
                    }
                  
                }
               
            }
        }
        /// <summary>
        /// 用于编辑标准时的初始化
        /// </summary>
        public EntryMakerItem(EntryPM editEntry, IEnumerable<EntryPM> ListPM)
        {
       
            List<VisibleText> stds;
            // The choice list is built from the whole entry list. OldStandard is taken from the
            // entry as it stands, so later Standard changes are measured against the value it had
            // on entry.
            stds = StandardListHelper.MakeEntryStandardsListForEdit(ListPM);
            Standards = new ObservableCollection<VisibleText>(stds);
            this.ListPM = ListPM;
            this.editEntry = editEntry;
            OldStandard = editEntry.Standard;
        }
        /// <summary>
        /// 用于添加标准时的初始化
        /// </summary>
        public EntryMakerItem(string oldStandard, IEnumerable<VisibleText> stdList)
        {
            // OldStandard is assigned before editEntry exists. This works because its setter
            // touches only the field and the event, never the entry.
            Standards = new ObservableCollection<VisibleText>(stdList);
            OldStandard = oldStandard;
            editEntry = new EntryPM("", oldStandard, "");
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
