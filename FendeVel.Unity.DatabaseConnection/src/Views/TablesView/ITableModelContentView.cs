/*
 * A table model view holds content and raises ViewLoaded.
 */
using System;

namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
    public interface ITableModelContentView
    {
        object Content { get; set; }
        event EventHandler ViewLoaded;
    }
}
