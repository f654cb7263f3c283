/*
 * Base presentation model for labelled property items: on each item assignment it copies the
 * item's Label and raises its change. Later label changes on the item are not followed.
 */
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using System.Windows;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    public abstract class LabelPropertyItemViewPMBase<T> : PropertyItemViewPMBase<T>
        where T : ILabelPropertyItem
    {
        public LabelPropertyItemViewPMBase(IUnityContainer container)
            : base(container)
        {
        }

        protected override void InitPropertyItem()
        {
            Label = item.Label;
            FirePropertyChanged("Label");
        }
    }
}
