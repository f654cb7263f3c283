/*
 * Maps the two special standard values, "%" and "//Remove", to and from longer display strings. It
 * also builds sorted, de-duplicated lists of standards for editing, taken either from entries or
 * from the suggested standards of cluster report items. Each list builder swaps the short special
 * values for their display forms, so the lists show display text while the data keeps the short
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.CustomizeEditors.Models.TwoColumnsModel;
using FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
namespace FendeVel.Unity.CustomizeEditors.Views.SchemeStandardsView
{
    public class StandardListHelper
    {
        public static string stdDontChangeDisplay = "% (do not change data)";
        public static string stdDontChangeValue = "%";
        public static string stdRemoveDisplay = "//Remove (remove value from data)";
        public static string stdRemoveValue = "//Remove";

        public StandardListHelper()
        {
        }

        /// <summary>
        /// For example, "%" becomes "% (do not change data)" and "//Remove" gets its display form;
        /// any other value, null included, is returned unchanged.
        /// </summary>
        public static string ConvertSpecialStandardToDisplay(string standard)
        {
            if (standard == stdDontChangeValue)
            {
                return stdDontChangeDisplay;
            }

            if (standard == stdRemoveValue)
            {
                return stdRemoveDisplay;
            }

            return standard;
        }

        /// <summary>
        /// This is the reverse of ConvertSpecialStandardToDisplay: only the two exact display
        /// strings are mapped back, and "Apple" comes back as "Apple".
        /// </summary>
        public static string ConvertSpecialStandardToValue(string standard)
        {
            if (standard == stdDontChangeDisplay)
            {
                return stdDontChangeValue;
            }

            if (standard == stdRemoveDisplay)
            {
                return stdRemoveValue;
            }

            return standard;
        }

        public static List<VisibleText> MakeEntryStandardsList(IEnumerable<EntryPM> listEntry)
        {
            // The raw special values are removed and the display forms are added even when no
            // entry uses them, so the sorted list always offers both choices. For example, entries
            // with standards "%" and "A" give "% (do not change data)", "//Remove (remove value
            // from data)" and "A", in the order set by VisibleText's sort.
            List<VisibleText> list = listEntry.Select(item => { return new VisibleText(item.Standard); }).Distinct().ToList();

            list.Remove(new VisibleText(StandardListHelper.stdDontChangeValue));
            list.Add(new VisibleText(StandardListHelper.stdDontChangeDisplay));

            list.Remove(new VisibleText(StandardListHelper.stdRemoveValue));
            list.Add(new VisibleText(StandardListHelper.stdRemoveDisplay));

            list.Sort();
            return list;
        }

        public static List<VisibleText> MakeEntryStandardsListForEdit(IEnumerable<EntryPM> listEntry)
        {
            List<VisibleText> list = listEntry.Select(item => { return new VisibleText(item.Standard); }).Distinct().ToList();

            list.Remove(new VisibleText(StandardListHelper.stdDontChangeValue));
            list.Add(new VisibleText(StandardListHelper.stdDontChangeDisplay));

            list.Remove(new VisibleText(StandardListHelper.stdRemoveValue));
            list.Add(new VisibleText(StandardListHelper.stdRemoveDisplay));

            list.Sort();
            return list;
        }

        public static List<VisibleText> MakeClusterStandardsListForEdit(IEnumerable<IReportItem> listRep)
        {
            // This list is built the same way as the entry lists but from each report item's
            // suggested standard.
            List<VisibleText> list = listRep.Select(item => { return new VisibleText(item.SuggestedStandard); }).Distinct().ToList();

            list.Remove(new VisibleText(stdDontChangeValue));
            list.Add(new VisibleText(stdDontChangeDisplay));

            list.Remove(new VisibleText(StandardListHelper.stdRemoveValue));
            list.Add(new VisibleText(StandardListHelper.stdRemoveDisplay));

            list.Sort();
            return list;
        }
    }
}
