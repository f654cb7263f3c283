/*
 * Describes a grid column: header text, binding path, optional tooltip binding path, value type,
 * and changed and sortable flags, all publicly settable.
 */
using System;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class ColumnMetaData
    {
        /// <summary>
        /// Every overload chains to this constructor, which defaults IsChanged to false and
        /// CanBeSorted to true and leaves BindingPathNameForTooltip null.
        /// </summary>
        public ColumnMetaData(string headerName, string bindingPathName, Type type)
        {
            this.HeaderName = headerName;
            this.BindingPathName = bindingPathName;
            this.Type = type;
            this.IsChanged = false;
            this.CanBeSorted=true;
        }

        public ColumnMetaData(string headerName, string bindingPathName, Type type, bool isChanged)
            :this(headerName, bindingPathName, type)
        {
            this.IsChanged = isChanged;
        }

        public ColumnMetaData(string headerName, string bindingPathName, string bindingPathNameForTooltip, Type type, bool isChanged)
            : this(headerName, bindingPathName, type, isChanged)
        {
            this.BindingPathNameForTooltip = bindingPathNameForTooltip;
        }

        /// <summary>
        /// The chained constructors run first, so the canBeSorted argument overrides the true
        /// default; this overload never sets a tooltip path.
        /// </summary>
        public ColumnMetaData(string headerName, string bindingPathName, Type type, bool isChanged,bool canBeSorted)
            :this(headerName,bindingPathName,type,isChanged)
        {
            this.CanBeSorted = canBeSorted;
        }
        public string HeaderName { get; set; }

        public string BindingPathName { get; set; }

        public string BindingPathNameForTooltip { get; set; }

        public Type Type { get; set; }

        public bool IsChanged { get; set; }
        
        public bool CanBeSorted { get; set; }
    }
}
