/*
 * Presenter for the database connection options panel; it raises property changes and is
 * disposable.
 */
using System;
using System.ComponentModel;
using FendeVel.Unity.Common.Views.Options;

namespace FendeVel.Unity.DatabaseConnection.Views.DatabaseConnectionOptions
{
    public interface IDatabaseConnectionOptionsPresenter : IOptionsPanelPresenter, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Returns whether a table prefix filter is valid and gives the error text through the out
        /// parameter.
        /// </summary>
        bool IsTablePrefixValid(string filter, out string strErrorFilter);
    }
}
