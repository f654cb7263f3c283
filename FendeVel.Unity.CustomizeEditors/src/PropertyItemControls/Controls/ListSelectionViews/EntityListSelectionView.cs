/*
 * Entity chooser view bound to the entity list selection model. All of its behaviour comes from
 * the shared chooser base.
 */
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ListSelectionViews
{
    public class EntityListSelectionView : EntityChooserEditView
    {
        public EntityListSelectionView(EntityListSelectionViewPM pm)
            : base(pm)
        {
        }
    }
}
