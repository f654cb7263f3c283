/*
 * Row model for a report entry: a group, a data value and its count, plus an editable suggested
 * standard and flags for whether the row was added and should be hidden. The first value ever
 * given to SuggestedStandard is remembered in OriSuggestedStandard. Changes raise PropertyChanged
 * for binding.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels
{
    using System;
    using System.ComponentModel;

    using FendeVel.Unity.Common.Objects;

    public class ReportItem : IReportItem
    {
        /// <summary>
        /// Random per-process marker meaning no suggested standard has been assigned yet. Unlike
        /// null, it is unlikely to match a real value, so even a first assignment of null is
        /// captured.
        /// </summary>
        private static readonly string UnassignOriSuggestedStandard = Guid.NewGuid().ToString();

        private string suggestedStandard;
        private string oriSuggestedStandard;

        private bool isAdded;

        public ReportItem(string group, string data, int count)
        {
            Group = group;
            Data = data;
            Count = count;
            IsAdded = false;
            oriSuggestedStandard = UnassignOriSuggestedStandard;
        }

        #region IReportItem Members

        public string Group { get; private set; }

        public string Data { get; private set; }

        public string SuggestedStandard
        {
            get
            {
                return suggestedStandard;
            }
            // Only the first assignment fills OriSuggestedStandard: setting "A" and then "B"
            // leaves Ori at "A" while SuggestedStandard becomes "B". Assigning
            // OriSuggestedStandard directly replaces the remembered value.
            set
            {
                suggestedStandard = value;
                FirePropertyChanged("SuggestedStandard");
                
                if(oriSuggestedStandard == UnassignOriSuggestedStandard)
                {
                    oriSuggestedStandard = value;
                }
            }
        }

        public string OriSuggestedStandard
        {
            get
            {
                return oriSuggestedStandard;
            }
            set
            {
                oriSuggestedStandard = value;
            }
        }

        public int Count { get; private set; }

        private bool isNeedHide;

        public bool IsAdded
        {
            get
            {
                return isAdded;
            }
            // Also raises IsNeedHide, because that property is derived from isAdded.
            set
            {
                isAdded = value;
                FirePropertyChanged("IsAdded");
                FirePropertyChanged("IsNeedHide");
            }
        }

        /// <summary>
        /// Reads true only when the row is both added and marked to hide. For example, isNeedHide
        /// true with IsAdded false reads false.
        /// </summary>
        public bool IsNeedHide
        {
            get
            {
                return isAdded && isNeedHide;
            }
            set
            {
                isNeedHide = value;
                FirePropertyChanged("IsNeedHide");
            }
        }


        #endregion

        #region Implement IEntity

        public string Name
        {
            get { return "ReportItem"; }
        }

        public string Type
        {
            get { return "ReportItem"; }
        }

        public string ID
        {
            get { return ""; }
        }

        #endregion

        #region INotifyPropertyChanged Memebers
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
