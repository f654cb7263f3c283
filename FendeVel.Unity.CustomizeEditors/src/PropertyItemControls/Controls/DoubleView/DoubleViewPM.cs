/*
 * Presentation model for a double range property; the generic RangeValuePropertyItemViewPM base
 * does the work, and this class only supplies 0 as the default value.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.DoubleView
{
    public class DoubleViewPM : RangeValuePropertyItemViewPM<IPropertyDoubleItem, double>
    {
        public DoubleViewPM(IUnityContainer container)
            : base(container)
        {
            
        }

        protected override double GetDefaultValue()
        {
            return 0;
        }
    }
}
