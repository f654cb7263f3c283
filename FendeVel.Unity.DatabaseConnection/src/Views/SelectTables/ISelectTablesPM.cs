/*
 * A tree model for choosing tables of a database connection: it tracks the checked tables, handles
 * renames, and is disposable.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;

namespace FendeVel.Unity.DatabaseConnection.Views.SelectTables
{
    public interface ISelectTablesPM : ITreeViewPM, IRenameHandler, IDisposable
    {
        IDatabaseConnection DatabaseConnection { get; set; }
        IList<ITable> CheckedTables { get; set; }
    }
}
