/*
 * Keeps a list of report items, each with a Group, a Data string and a Count, and derives a
 * suggested standard for every group: the Data of the item with the highest Count in that group.
 * ImportFromFile clears the list, adds a fixed set of rows, then calls ResetSuggestedStandard.
 * That method asks GetSuggestedStandardDictionary for a group-to-winner map and writes each
 * group's winner onto every item in the group. ResetSuggestedStandard can be called again after
 * items change, to recompute the suggestions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using FendeVel.Unity.CustomizeEditors.Services;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels
{
    public class ClusterModel
    {
        private IUnityContainer container;
        private ICustomizeIconService svcIcon;

        /// <summary>
        /// Observable, so views bound to it are notified of each Clear and Add.
        /// </summary>
        public ObservableCollection<IReportItem> ListRep { get; set; }
        public ClusterModel(IUnityContainer container, ICustomizeIconService svcIcon)
        {
            this.container = container;
            this.svcIcon = svcIcon;

            ListRep = new ObservableCollection<IReportItem>();
        }

        private Dictionary<string, string> GetSuggestedStandardDictionary()
        {
            var standardDictionary = new Dictionary<string, string>();
            // First pass gives one row per Group with that group's highest Count; for group 4
            // (Missori 1, Missouri 76, MO 72) the maximum is 76.
            var query = from p in ListRep
                        group p by p.Group into g
                        select new { Key = g.Key, MaxCount = g.Max(p => p.Count) };

            // Joins the maxima back to the items to recover each winner's Data, so group 4 yields
            // Missouri; a tie yields several rows for one group.
            var innerQuery = from a in query
                             from e2 in ListRep
                             where a.Key == e2.Group && a.MaxCount == e2.Count
                             select new { a.Key, e2.Data };

            foreach (var item in innerQuery)
            {
                // When two items tie for the highest Count in one group, the first one is kept.
                if (!standardDictionary.ContainsKey(item.Key))
                    standardDictionary.Add(item.Key, item.Data);
            }

            return standardDictionary;
        }

        #region Public Mehods

        /// <summary>
        /// Load sample report data
        /// </summary>
        /// <param name="filePath">Input data file</param>
        /// <returns>True when the data is loaded</returns>
        public bool ImportFromFile(string filePath)
        {
            // Cleared first so a repeated import does not add the rows twice.
            ListRep.Clear();
            FileInfo inputFile = new FileInfo(filePath);

            ListRep.Add(new ReportItem("1", "CA", 204));
            ListRep.Add(new ReportItem("1", "California", 12));
            ListRep.Add(new ReportItem("2", "IL", 165));
            ListRep.Add(new ReportItem("3", "KS", 176));
            ListRep.Add(new ReportItem("4", "Missori", 1));
            ListRep.Add(new ReportItem("4", "Missouri", 76));
            ListRep.Add(new ReportItem("4", "MO", 72));
            ListRep.Add(new ReportItem("5", "MA", 216));
            ListRep.Add(new ReportItem("6", "MN", 198));
            ListRep.Add(new ReportItem("7", "NH", 178));
            ListRep.Add(new ReportItem("8", "OH", 188));
            ListRep.Add(new ReportItem("9", "Texas", 12));
            ListRep.Add(new ReportItem("9", "TX", 205));
            ListRep.Add(new ReportItem("10", "UT", 196));
            ListRep.Add(new ReportItem("10", "Utah", 13));
            ListRep.Add(new ReportItem("11", "VA", 169));
            ListRep.Add(new ReportItem("11", "Virginia", 9));
            ListRep.Add(new ReportItem("12", "WA", 214));
            ListRep.Add(new ReportItem("12", "Washington", 2));

            // Runs after all rows are added, because each suggestion depends on every item in its
            // group.
            ResetSuggestedStandard();
            return true;
        }

        public void ResetSuggestedStandard()
        {
            Dictionary<string, string> dSuggestedStandard = GetSuggestedStandardDictionary();
            foreach (IReportItem item in ListRep)
            {
                // Each Group is found because the dictionary is built from this same list; for
                // group 9 both Texas (12) and TX (205) get TX.
                item.SuggestedStandard = dSuggestedStandard[item.Group];
            }
        }
        #endregion
    }
}
