/*
 * List item of CategoryLikelihood entries that also exposes a read-only CategoryList of
 * AbbrevDescInfo values.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyCategoriesItem:IPropertyListItem<CategoryLikelihood>
    {
        IList<AbbrevDescInfo> CategoryList{get;}
    }
}
