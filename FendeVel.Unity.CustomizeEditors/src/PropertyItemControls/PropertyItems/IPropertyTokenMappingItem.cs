/*
 * Labelled item that holds token mappings of child values T along with a category list. Each of
 * its eight operations takes a token first, and then finds, adds, inserts, removes, moves,
 * replaces or reads a child by index or by value.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyTokenMappingItem<MappingT,T> : ILabelPropertyItem 
        where MappingT : TokenMappingItem<T>
    {
        IEnumerable<MappingT> Items { get; set; }
        IEnumerable<AbbrevDescInfo> CategoryList { get; }

        int IndexOf(string token, T child);
        void Add(string token, T child);
        void Insert(string token, int index, T child);
        void RemoveAt(string token, int index);
        void Remove(string token, T child);
        void Move(string token, int oldIndex, int newIndex);
        void Replace(string token, int index, T child);
        T GetChild(string token, int index);
    }
    /// <summary>
    /// Fixes the mapping type to NoSolutionMapping, whose children pair an AbbrevDescInfo with a
    /// string, and adds a read-only MaxWordRestrict string.
    /// </summary>
    public interface IPropertyTokenMappingNoSLNTokenCategoryMaxWordsItem : IPropertyTokenMappingItem<NoSolutionMapping, KeyValuePair<AbbrevDescInfo,string>>
    {
        string MaxWordRestrict { get; }
    }
}
