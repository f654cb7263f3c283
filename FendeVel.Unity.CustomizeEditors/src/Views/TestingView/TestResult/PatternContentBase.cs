/*
 * Data objects that feed the pattern result tree, one class per kind of entry: a list of
 * solutions, an intro with a header and description, an intro with a score table, and a single
 * match. Each class passes its own full type name to the base as ViewKey. The base also carries
 * the display name and the optional run texts that PatternTreeViewItemPM reads.
 */
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    public class PatternSLNsContent : PatternContentBase
    {
        /// <summary>
        /// Holds the caller's collection itself, so later additions to it are visible here.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SolutionPM> SLNPMs
        {
            get;
            private set;
        }

        public PatternSLNsContent(string name, System.Collections.ObjectModel.ObservableCollection<SolutionPM> SLNPMs)
            : base(name, typeof(PatternSLNsContent).ToString())
        {
            this.SLNPMs = SLNPMs; 
        }
    }

    public class PatternNoSLNIntroContent : PatternContentBase
    {
        public string Header
        {
            get;
            private set;
        }

        public string Description
        {
            get;
            private set;
        }

        public PatternNoSLNIntroContent(string name, string header, string description)
            : base(name, typeof(PatternNoSLNIntroContent).ToString())
        {
            Header = header;
            Description = description;
        }
    }

    public class PatternIdentificationIntroContent : PatternContentBase
    {
        public string Identity
        {
            get;
            private set;
        }

        public uint IdentityScore
        {
            get;
            private set;
        }

        public System.Data.DataTable ScoreTable
        {
            get;
            private set;
        }

        /// <summary>
        /// The row of ScoreTable in which the current pattern added a positive score. It is -1 when
        /// no row did, and for a group's intro.
        /// </summary>
        public int IndexOfAffectRow 
        { 
            get; 
            private set; 
        }

        public PatternIdentificationIntroContent(string name, int indexOfAffectRow, System.Data.DataTable ScoreTable)
            : base(name, typeof(PatternIdentificationIntroContent).ToString())
        {
            this.ScoreTable = ScoreTable;
            this.IndexOfAffectRow = indexOfAffectRow;
        }
    }

    public class PatternMatchContent : PatternContentBase
    {
        public string Header
        {
            get;
            private set;
        }

        public string MatchString
        {
            get;
            private set;
        }

        public string Sought
        {
            get;
            private set;
        }

        public IList<FendeVel.Unity.Common.PresentationModels.Tree.ITreeViewItemPM> RootItems
        {
            get;
            private set;
        }

        /// <summary>
        /// RootItems refers to the MatchTreePM's own root list rather than a copy.
        /// </summary>
        public PatternMatchContent(string name, string header, MatchTreePM pm)
            : base(name, typeof(PatternMatchContent).ToString())
        {
            Header = header;
            RootItems = pm.RootItems;
        }
    }

    public class PatternContentBase : IPatternContent
    {
        public PatternContentBase(string nameTemplate, string viewKey)
        {
            // PatternTreeViewItemPM shows NameTemplate as the item's Name; ViewKey holds the
            // type-name key each subclass passes in.
            NameTemplate = nameTemplate;
            ViewKey = viewKey;
        }

        public string NameTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// None of the constructors here set this, so it stays null; PatternTreeViewItemPM copies
        /// it only when it is non-empty.
        /// </summary>
        public IList<KeyValuePair<string, WordRunStatus>> RunsText
        {
            get;
            set;
        }

        public string ViewKey
        {
            get;
            set;
        }
    }
}
