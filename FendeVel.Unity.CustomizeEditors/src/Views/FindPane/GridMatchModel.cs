/*
 * Searches the rows of a WPF DataGrid for text. Setting DataControl captures the grid, its Items
 * view and each column's SortMemberPath as the list of fields to search. Find steps one row at a
 * time, forward or back, from the current selection. It tests each row by reading those named
 * properties through reflection and comparing their text against Criteria without regard to case.
 * The first matching row is selected, made current in the view and scrolled into view; if the walk
 * runs off either end, nothing changes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;

namespace FendeVel.Unity.CustomizeEditors.Views.FindPane
{
    public class GridMatchModel:IControlMatchModel
    {
        DataGrid dataGrid;

        /// <summary>
        /// -1 means every column field is searched. Any other value picks one entry of
        /// FieldsToSearch by position.
        /// </summary>
        public int FieldIndex { get; set; }
        public CollectionView Source { get; private set; }
        public GridMatchModel()
        {
            Criteria = "";
            FieldIndex = -1;
        }

        public string Criteria { get; set; }
        public object DataControl  {
        
            get { return dataGrid; }

            set
            {
                // Values that are not a DataGrid are ignored, and the previously bound grid stays
                // in place.
                if (value is DataGrid)
                {
                    dataGrid = (DataGrid)value;
                    Source = dataGrid.Items;
                    FieldsToSearch = new List<string>();
                    foreach (DataGridColumn clm in dataGrid.Columns)
                    {
                        FieldsToSearch.Add(clm.SortMemberPath);
                    }                
                }
            }
        
        }

        #region IFIndModel Members

        List<string> FieldsToSearch;

       public void Find(bool IsNext)
        {
            RealFind(IsNext);
        }

       void RealFind(bool isNext)
       {
           if (dataGrid.SelectionUnit != DataGridSelectionUnit.FullRow)
                throw new NotSupportedException();
           // The index is moved before the first test, so the selected row itself is skipped. For
           // example, from selected row 3 a forward search tests rows 4, 5, and so on up to
           // Count-1, and a backward search tests 2, 1, 0. With no valid selection the start is
           // row 0.
           int startIndex = dataGrid.SelectedIndex;
           if (startIndex < 0 || startIndex >= Source.Count)
               startIndex = 0;
          
            object item;
            do
            {
               if (isNext)
                   startIndex++;
               else
                    startIndex--;
                // Leaving either end stops the search with no wrap-around.
                if (startIndex < 0 || startIndex >= Source.Count)
                {
                    break;
                }
                item = Source.GetItemAt(startIndex);
                if (isMatch(item))
                {
                    // SelectedValue, the view's current item and SelectedItem are all pointed at
                    // the match, so the grid and the collection view agree on the found row.
                    dataGrid.SelectedValue = item;
                    Source.MoveCurrentTo(item);
                    dataGrid.SelectedItem = item;
                    // Exceptions from scrolling are swallowed, so a failed scroll still leaves the
                    // match selected.
                    try
                    {
                        dataGrid.ScrollIntoView(item);
                    }
                    catch (Exception)
                    {
                    }
                    break;
                }
            } while (true);
        }

        bool isMatch(object item)
        {
            if (item == null) return false;
            object value = null;
            PropertyInfo prop = null;
            Type type = item.GetType();

            List<string> fieldsToSearch = new List<string>();
            if (FieldIndex == -1)
            {
                fieldsToSearch.AddRange(FieldsToSearch);
            }
            else
            {
                fieldsToSearch.Add(FieldsToSearch[FieldIndex]) ;
            }
            foreach (string fieldName in fieldsToSearch)
            {
                // Field names are resolved as public properties of the row object; a name with no
                // such property is skipped.
                prop = type.GetProperty(fieldName);
                if (null != prop)
                {
                    value = prop.GetValue(item, null);
                    if (Matches(value))
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        private bool Matches(object value)
        {
            if (value != null)
            {
                String stringTarget = value.ToString();
                if (stringTarget != null)
                {
                    return Matches(stringTarget);
                }
            }
            return false;
        }

        private bool Matches(string fieldCompare)
        {
            // Both sides are lower-cased, so "Abc" matches criteria "bC". Empty criteria matches
            // every non-null value.
            return fieldCompare.ToLower().Contains(Criteria.ToLower());           
        }

        #endregion
    }
}
