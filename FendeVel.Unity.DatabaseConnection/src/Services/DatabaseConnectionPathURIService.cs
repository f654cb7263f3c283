/*
 * Builds IDataURI addresses for database objects through PathURL, turns URI strings back into
 * connection-path objects, and classifies and compares URIs. GetDataURIType is the shared
 * classifier: it names a URI's level from its most specific non-empty part. The Populate methods
 * set ObjType by a similar deepest-part rule, sending hub URIs to FsConnectionPath and all others
 * to DbConnectionPath. IsDataRoot and IsParentUri both build on GetDataURIType. IsParentUri
 * rejects targets at the source's own level and then lets IsTargetParent compare the single field
 * at the target's level.
 */
using System;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DatabaseConnection.Objects;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.DatabaseConnection.Services
{
  /// <summary>
  /// A Uri Service for this application that contains information about valid database connection objects
  /// </summary>
  public class DatabaseConnectionPathURIService : IDatabaseConnectionPathURIService
  {
    /// <summary>
    /// The hub name goes in the second slot and the column part is always empty, so GetDataURIType
    /// would rank the result by table, schema, catalog, DSN, then hub.
    /// </summary>
    public IDataURI BuildHubPathURI(string objType, string tableName, string schemaName, string catName, string dsnName, string dsnType, string hubName)
    {
      string colName = "";

      return PathURL.GetDataURI("dff", hubName, dsnName, dsnType, catName, schemaName, tableName, colName);
    }

    /// <summary>
    /// Same shape as BuildHubPathURI, but with a different leading tag and a null hub slot.
    /// </summary>
    public IDataURI BuildPathURI(string objType, string tableName, string schemaName, string catName, string dsnName, string dsnType)
    {
      string colName = "";

      return PathURL.GetDataURI("dfd", null, dsnName, dsnType, catName, schemaName, tableName, colName);
    }


    /// <summary>
    /// Every name part is empty and the DSN-type slot holds "DATAROOT", which is exactly the case
    /// GetDataURIType reports as DataRoot.
    /// </summary>
    public IDataURI BuildDataRootUri()
    {
      return PathURL.GetDataURI("Data", "", "", "DATAROOT", "", "", "", "");
    }

    public IFsConnectionPath PopulatePathURI(String pathURI)
    {
      // The cast uses "as", so a parsed result that is not an IDataURI becomes null and the method
      // returns null instead of throwing.
      IDataURI tmpObj = PathURL.ParseURI(pathURI) as IDataURI;

      if (tmpObj != null)
      {
        return (PopulatePathURI(tmpObj)); 
      }
      return null;
    }

    /// <summary>
    /// uri must be non-null, since IsStandardURI reads IsDataHubURI on it directly.
    /// </summary>
    public IFsConnectionPath PopulatePathURI(IDataURI uri)
    {
      if (this.IsStandardURI(uri))
      {
        return (this.PopulateStandardPathURI(uri));
      }
      else
      {
        return (this.PopulateDataHubPathURI(uri));
      }
    }

    /// <summary>
    /// Copies every part, then sets ObjType from the deepest non-empty part in the order table,
    /// schema, catalog, DSN. For example, catalog "Sales", schema "dbo" and an empty table give
    /// Schema. Table, Schema and Catalog are read through Length, so they must not be null here.
    /// </summary>
    private DbConnectionPath PopulateStandardPathURI(IDataURI uri)
    {
      DbConnectionPath pathURI = new DbConnectionPath();

      pathURI.HubName = uri.DataHub;
      pathURI.DsnName = uri.DSN;
      pathURI.DsnType = uri.DSNType;
      pathURI.Catalog = uri.Catalog;
      pathURI.Schema = uri.Schema;
      pathURI.Table = uri.Table;

      if (pathURI.Table.Length > 0)
      {
        pathURI.ObjType = DbObjectType.Table;
        return pathURI;
      }

      if (pathURI.Schema.Length > 0)
      {
        pathURI.ObjType = DbObjectType.Schema;
        return pathURI;
      }

      if (pathURI.Catalog.Length > 0)
      {
        pathURI.ObjType = DbObjectType.Catalog;
        return pathURI;
      }

      // Here a non-empty DSN name is what gives the DSN level; with all parts
      // empty ObjType stays at its default.
      if (!String.IsNullOrEmpty(pathURI.DsnName))
      {
        pathURI.ObjType = DbObjectType.DSN;
        return pathURI;
      }
      return pathURI;
    }

    /// <summary>
    /// Uses the same deepest-part rule as the standard case, plus one more level. When table
    /// through DSN are all empty and HubName is set, ObjType becomes DataHub. DsnName and HubName
    /// are also read through Length.
    /// </summary>
    private FsConnectionPath PopulateDataHubPathURI(IDataURI uri)
    {
      FsConnectionPath fsPath = new FsConnectionPath();

      fsPath.HubName = uri.DataHub;
      fsPath.DsnName = uri.DSN;
      fsPath.DsnType = uri.DSNType;
      fsPath.Catalog = uri.Catalog;
      fsPath.Schema = uri.Schema;
      fsPath.Table = uri.Table;

      if (fsPath.Table.Length > 0)
      {
        fsPath.ObjType = DbObjectType.Table;
        return fsPath;
      }

      if (fsPath.Schema.Length > 0)
      {
        fsPath.ObjType = DbObjectType.Schema;
        return fsPath;

      }

      if (fsPath.Catalog.Length > 0)
      {
        fsPath.ObjType = DbObjectType.Catalog;
        return fsPath;
      }


      if (fsPath.DsnName.Length > 0)
      {
        fsPath.ObjType = DbObjectType.DSN;
        return fsPath;
      }

      if (fsPath.HubName.Length > 0)
      {
        fsPath.ObjType = DbObjectType.DataHub;
        return fsPath;
      }

      return fsPath;
    }

    private Boolean IsStandardURI(IDataURI uri)
    {
      return !uri.IsDataHubURI;
    }

    /// <summary>
    /// Two URIs match when their string forms are equal, even if they are different instances. A
    /// null on either side gives false.
    /// </summary>
    public Boolean IsUriMatch(IDataURI sourceUri, IDataURI targetUri)
    {
      if ((null == sourceUri) || (null == targetUri))
      {
        return (false);
      }

      if (sourceUri.ToString() == targetUri.ToString())
      {
        return (true);
      }

      return (false);
    }

    /// <summary>
    /// GetDataURIType reaches DataRoot only on its non-hub branch, so a hub URI is never the data
    /// root.
    /// </summary>
    public Boolean IsDataRoot(IDataURI searchItem)
    {
      if (this.GetDataURIType(searchItem).Equals(DataUriTypes.DataRoot))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// A hub source checks any level. A non-hub source checks only the Column, Table, Schema,
    /// Catalog and Dsn levels; a DataRoot source falls through to false. Example: a source with
    /// table "Orders" in schema "dbo" and a target with schema "dbo" differ in level, so
    /// IsTargetParent compares the schemas and returns true.
    /// </summary>
    public Boolean IsParentUri(IDataURI sourceUri, IDataURI targetUri)
    {
      if (this.GetDataURIType(sourceUri).Equals(DataUriTypes.Unknown))
      {
        return (false);
      }

      // For hub addresses a target at the same level is not a parent.
      if (sourceUri.IsDataHubURI)
      {
        if (this.GetDataURIType(targetUri).Equals(this.GetDataURIType(sourceUri)))
        {
          return (false);
        }
        return (this.IsTargetParent(targetUri, sourceUri));
      }
      else
      {
        if (this.GetDataURIType(sourceUri).Equals(DataUriTypes.Column))
        {
          if (this.GetDataURIType(targetUri).Equals(DataUriTypes.Column))
          {
            return (false);
          }
          return (this.IsTargetParent(targetUri, sourceUri));
        }
        if (this.GetDataURIType(sourceUri).Equals(DataUriTypes.Table))
        {
          if (this.GetDataURIType(targetUri).Equals(DataUriTypes.Table))
          {
            return (false);
          }
          return (this.IsTargetParent(targetUri, sourceUri));
        }
        if (this.GetDataURIType(sourceUri).Equals(DataUriTypes.Schema))
        {
          if (this.GetDataURIType(targetUri).Equals(DataUriTypes.Schema))
          {
            return (false);
          }
          return (this.IsTargetParent(targetUri, sourceUri));
        }
        if (this.GetDataURIType(sourceUri).Equals(DataUriTypes.Catalog))
        {
          if (this.GetDataURIType(targetUri).Equals(DataUriTypes.Catalog))
          {
            return (false);
          }
          return (this.IsTargetParent(targetUri, sourceUri));
        }
        if (this.GetDataURIType(sourceUri).Equals(DataUriTypes.Dsn))
        {
          if (this.GetDataURIType(targetUri).Equals(DataUriTypes.Dsn))
          {
            return (false);
          }
          return (this.IsTargetParent(targetUri, sourceUri));
        }
      }
      return (false);
    }


    ///<summary>
    ///This function tests targetUri against sourceURI to see if the sourceUri
    ///is the parent of the targetUri.  DataRoot is excluded since it is
    ///the immediate parent of every node and doesn't need to be included
    ///from a travserser standpoint.
    ///</summary>
    private Boolean IsTargetParent(IDataURI target, IDataURI source)
    {
      // Only the field at the target's own level is compared. For example, a Dsn-level target
      // matches any source with the same DSN name, whatever its hub. A Column or DataRoot target
      // yields false.
      DataUriTypes targetType = this.GetDataURIType(target);

      //targetUri is a DataHub
      if (targetType == DataUriTypes.DataHub)
      {
        if (source.DataHub == target.DataHub)
        {
          return true;
        }
      }
      if (targetType == DataUriTypes.Dsn)
      {
        if (source.DSN == target.DSN)
        {
          return true;
        }
      }
      if (targetType == DataUriTypes.Schema)
      {
        if (source.Schema == target.Schema)
        {
          return true;
        }
      }
      if (targetType == DataUriTypes.Catalog)
      {
        if (source.Catalog == target.Catalog)
        {
          return true;
        }
      }
      if (targetType == DataUriTypes.Table)
      {
        if (source.Table == target.Table)
        {
          return true;
        }
      }
      return false;
    }


    /// <summary>
    /// Both branches test column, table, schema, catalog and DSN in that order. The hub branch then
    /// tests DataHub, while the non-hub branch tests the DATAROOT type. So a hub URI is never
    /// DataRoot and a non-hub URI is never DataHub. A null URI or one with all parts empty gives
    /// Unknown.
    /// </summary>
    public DataUriTypes GetDataURIType(IDataURI uri)
    {
      if (uri == null)
      {
        return (DataUriTypes.Unknown);
      }

      if (uri.IsDataHubURI == true)
      {
        if ((uri.Column != null) && (uri.Column.Length > 0))
        {
          return (DataUriTypes.Column);
        }

        if ((uri.Table != null) && (uri.Table.Length > 0))
        {
          return (DataUriTypes.Table);
        }

        if ((uri.Schema != null) && (uri.Schema.Length > 0))
        {
          return (DataUriTypes.Schema);
        }

        if ((uri.Catalog != null) && (uri.Catalog.Length > 0))
        {
          return (DataUriTypes.Catalog);
        }

        if ((uri.DSN != null) && (uri.DSN.Length > 0))
        {
          return (DataUriTypes.Dsn);
        }

        if ((uri.DataHub != null) && (uri.DataHub.Length > 0))
        {
          return (DataUriTypes.DataHub);
        }

        return (DataUriTypes.Unknown);

      }

      if ((uri.Column != null) && (uri.Column.Length > 0))
      {
        return (DataUriTypes.Column);
      }

      if ((uri.Table != null) && (uri.Table.Length > 0))
      {
        return (DataUriTypes.Table);
      }

      if ((uri.Schema != null) && (uri.Schema.Length > 0))
      {
        return (DataUriTypes.Schema);
      }

      if ((uri.Catalog != null) && (uri.Catalog.Length > 0))
      {
        return (DataUriTypes.Catalog);
      }

      if ((uri.DSN != null) && (uri.DSN.Length > 0))
      {
        return (DataUriTypes.Dsn);
      }

      // Reached only when every name part is null or empty, which is what BuildDataRootUri
      // produces.
      if (uri.DSNType == "DATAROOT")
      {
        return (DataUriTypes.DataRoot);
      }

      return (DataUriTypes.Unknown);
    }
  }
}
