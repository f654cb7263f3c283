/*
 * Builds the tree model for the connection picker. The constructor fills RootItems with one
 * NavigableEntityPM for each connection the service returns for seven listed detail types. Each
 * node is given this object, which implements INavigationService<IEntity>, so it can ask here
 * whether it may expand and what its children and parent are. Only gateway connections allow
 * children, and tables, schemas and catalogs are filtered out of those children.
 */
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.AbstractDialog;
using System.Linq;

namespace FendeVel.Unity.DatabaseConnection.Views.SelectDatabaseConnection
	{
	public class SelectDatabaseConnectionPM :
		AbstractTreeViewPM,
		INavigationService<IEntity>
		{
		// ==============================================================
		//  Fields
		// ------------------------------------------
		private readonly IDatabaseConnectionService _service;
		private readonly IIconService _svcIcons;

		// ==============================================================
		//  Constructors
		// ------------------------------------------
		public SelectDatabaseConnectionPM(IDatabaseConnectionService svcDB, IIconService svcIcon)
			{
			this._service = svcDB;
			this._svcIcons = svcIcon;

			// Runs in the constructor, so the tree is full as soon as the PM is created.
			LoadRootItems();
			}

		// ==============================================================
		//  Methods
		// ------------------------------------------
		protected override void LoadRootItems()
			{
			// Clearing first means a repeat load replaces the nodes instead of appending a second
			// copy.
			RootItems.Clear();

			var types = new List<DatabaseConnectionDetailTypes>();
			types.Add(DatabaseConnectionDetailTypes.OdbcServer);
			types.Add(DatabaseConnectionDetailTypes.FedServer);
			types.Add(DatabaseConnectionDetailTypes.FedSql);
			types.Add(DatabaseConnectionDetailTypes.QuartetOdbcClient);
			types.Add(DatabaseConnectionDetailTypes.QueryFileConn);
			types.Add(DatabaseConnectionDetailTypes.SpawnerConn);
			types.Add(DatabaseConnectionDetailTypes.Gateway);
			
			foreach (IDatabaseConnection dbConn in this._service.GetDatabaseConnectionsByType(types))
				RootItems.Add(new NavigableEntityPM(dbConn, this, this._svcIcons, this));
			}

		// ==============================================================
		//  INavigationService Members
		// ------------------------------------------
		public bool AllowsChildren(IEntity item)
			{
			// Compares with the enum's name, so only an entity whose Type string is exactly
			// "Gateway" can be expanded.
			return item.Type == DatabaseConnectionDetailTypes.Gateway.ToString();
			}

		public IList<IEntity> GetChildren(IEntity parent)
			{
			// Drops entities typed "Table", "Schema" or "Catalog" from a node's children, leaving
			// only the other kinds the service returns.
			return this._service.GetChildren(parent).Where(entity => entity.Type != "Table" && entity.Type != "Schema" && entity.Type != "Catalog").ToList();
			}

		public IEntity GetParent(IEntity item)
			{
			return this._service.GetParent(item);
			}
		}
	}
