/*
 * Report row with a group, data and a count. It also holds an editable suggested standard
 * alongside its original, plus flags for added and hidden.
 */
using FendeVel.Unity.Common.Objects;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels
{
    public interface IReportItem : IEntity, INotifyPropertyChanged
    {
        string Group { get;}
        string Data { get;}
        int Count { get;}
        string SuggestedStandard { get;set;}
		string OriSuggestedStandard { get;set;}
        bool IsAdded { get; set; }
        bool IsNeedHide { get;set;}
    }
}
