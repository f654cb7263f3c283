/*
 * List item whose entries are KeyValuePair values holding two AbbrevDescInfo objects, alongside
 * read-only category and gender lists in the same AbbrevDescInfo form that the drop-down lists
 * show.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyCategoryGenderItem : IPropertyListItem<KeyValuePair<AbbrevDescInfo, AbbrevDescInfo>>
    {
        /// <summary>
        /// 类别下拉列表中显示的项,以DescriptionInfo的格式表示,其中缩写字符为FriendlyCategoryID的值,说明文字则自然适应当前语言的描述值
        /// </summary>
        IList<AbbrevDescInfo> CategoryList { get; }
        /// <summary>
        /// 性别下拉列表中显示的项,以DescriptionInfo的格式表示,其中缩写字符为FriendlyValue的值,说明文字则自然适应当前语言的描述值
        /// </summary>
        IList<AbbrevDescInfo> GenderList { get;}
    }
}
