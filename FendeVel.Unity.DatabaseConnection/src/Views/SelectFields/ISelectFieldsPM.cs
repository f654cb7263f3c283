/*
 * A tree model for choosing fields of a database connection: it tracks checked columns and checked
 * tables, handles renames, and is disposable.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;

namespace FendeVel.Unity.DatabaseConnection.Views.SelectFields
{
    public interface ISelectFieldsPM : ITreeViewPM, IRenameHandler, IDisposable
    {
        IDatabaseConnection DatabaseConnection { get; set; }
        IList<IColumn> CheckedFields { get;  set; }
        IList<ITable> CheckedTables { get; }
    }
}
