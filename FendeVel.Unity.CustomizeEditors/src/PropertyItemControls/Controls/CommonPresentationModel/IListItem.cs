/*
 * Generic holder whose settable ExistedPMItems list carries existing items of type T.
 */
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    public interface IListItem<T>
    {
        IList<T> ExistedPMItems { get; set; }
    }
}
