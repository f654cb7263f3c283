/*
 * Lists the knowledge-base definitions of the current locale, filtered by the selected data type
 * and definition type, either as a flat list or grouped under data-type rows in a tree grid.
 * LoadData fills DataTypes and then builds two staging lists, tempDefList and
 * tempDataTypeRootList, from the locale and all its parent locales. UpdateViewPM then copies those
 * lists into the visible collections and recomputes which locale overrides each definition. The
 * entity event handlers keep the flat list and the tree in step with each other, each guarded by
 * ShouldHandle. Dispose drops the data and ends the release-event subscription made in the
 * constructor.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
	using System;
	using System.Collections.Generic;
	using Microsoft.Practices.Composite.Events;
	using Microsoft.Practices.Unity;
	using FendeVel.Unity.Common.PresentationModels;
	using FendeVel.Unity.Common.PresentationModels.TreeGrid;
	using FendeVel.Unity.QualityKnowledgeBases.Events;
	using FendeVel.Unity.QualityKnowledgeBases.Services;
	using System.Linq;
	using FendeVel.Unity.QualityKnowledgeBases.Objects;
	using System.Threading;
	using System.Globalization;
	using System.Collections.ObjectModel;
	using System.Windows.Threading;
	using FendeVel.Unity.QualityKnowledgeBases.Converters;

	/// <summary>
	/// Holds two views of the same definitions: the flat `definitions` collection and the data-type
	/// rows of `treeGridPM`. Every handler that changes one also updates the other through FindPM
	/// and FindPMInTree.
	/// </summary>
	public class DefinitionsListPM : ListPM
	{

		#region Fields

		/// <summary>
		/// Flat view, bound through Items when not grouped; filled by UpdateViewPM and the entity
		/// handlers.
		/// </summary>
		protected ObservableCollection<DefinitionItemPM> definitions;

		protected IQKBDataType currentDataType;
		protected QKBDefinitionTypes currentType;

		/// <summary>
		/// Resolved from the container; its RootItems are DataTypeItemPM rows and its VisibleItems
		/// become Items when grouped.
		/// </summary>
		public ITreeGridPM treeGridPM;

		bool isGrouped;
		/// <summary>
		/// Guards LoadDatatypes so the data types are fetched once, until ClearDataType resets it.
		/// </summary>
		bool isDataTypeReady;
		/// <summary>
		/// Staging list built by LoadDefintions and copied into `definitions` by UpdateViewPM.
		/// </summary>
		protected List<DefinitionItemPM> tempDefList;
		/// <summary>
		/// Staging tree rows, also used by FindDataTypePM as the lookup of rows currently in the
		/// tree; the handlers add and remove rows here and in RootItems together.
		/// </summary>
		private List<DataTypeItemPM> tempDataTypeRootList;

		#endregion Fields

		#region Methods

		#region Get Type

		/// <summary>
		/// Maps a definition type to its singular display string; AllDefinitions uses the plural
		/// resource, and any unlisted value gives an empty string.
		/// </summary>
		public static string GetTypeName(QKBDefinitionTypes type)
		{
			switch (type)
			{
				case QKBDefinitionTypes.AllDefinitions:
					return Properties.Resources.DefinitionNameAllPlural;
				case QKBDefinitionTypes.Case:
					return Properties.Resources.DefinitionNameCaseSingular;
				case QKBDefinitionTypes.Extraction:
					return Properties.Resources.DefinitionNameExtractionSingular;
				case QKBDefinitionTypes.Gender:
					return Properties.Resources.DefinitionNameGenderSingular;
				case QKBDefinitionTypes.Identification:
					return Properties.Resources.DefinitionNameIdentificationSingular;
				case QKBDefinitionTypes.LanguageGuess:
					return Properties.Resources.DefinitionNameLanguageGuessSingular;
				case QKBDefinitionTypes.LocaleGuess:
					return Properties.Resources.DefinitionNameLocaleGuessSingular;
				case QKBDefinitionTypes.Match:
					return Properties.Resources.DefinitionNameMatchSingular;
				case QKBDefinitionTypes.Parse:
					return Properties.Resources.DefinitionNameParseSingular;
				case QKBDefinitionTypes.PatternAnalysis:
					return Properties.Resources.DefinitionNamePatternSingular;
				case QKBDefinitionTypes.Standardization:
					return Properties.Resources.DefinitionNameStandardizationSingular;
				default:
					return String.Empty;
			}
		}

		/// <summary>
		/// Same mapping as GetTypeName but with plural resources; unlisted values give an empty
		/// string.
		/// </summary>
		public static string GetTypeNamePlural(QKBDefinitionTypes type)
		{
			switch (type)
			{
				case QKBDefinitionTypes.AllDefinitions:
					return Properties.Resources.DefinitionNameAllPlural;
				case QKBDefinitionTypes.Case:
					return Properties.Resources.DefinitionNameCasePlural;
				case QKBDefinitionTypes.Extraction:
					return Properties.Resources.DefinitionNameExtractionPlural;
				case QKBDefinitionTypes.Gender:
					return Properties.Resources.DefinitionNameGenderPlural;
				case QKBDefinitionTypes.Identification:
					return Properties.Resources.DefinitionNameIdentificationPlural;
				case QKBDefinitionTypes.LanguageGuess:
					return Properties.Resources.DefinitionNameLanguageGuessPlural;
				case QKBDefinitionTypes.LocaleGuess:
					return Properties.Resources.DefinitionNameLocaleGuessPlural;
				case QKBDefinitionTypes.Match:
					return Properties.Resources.DefinitionNameMatchPlural;
				case QKBDefinitionTypes.Parse:
					return Properties.Resources.DefinitionNameParsePlural;
				case QKBDefinitionTypes.PatternAnalysis:
					return Properties.Resources.DefinitionNamePatternPlural;
				case QKBDefinitionTypes.Standardization:
					return Properties.Resources.DefinitionNameStandardizationPlural;
				default:
					return String.Empty;
			}
		}

		#endregion Get Type


		#region Wizard Data

		public QKBDefinitionTypes CurrentType
		{
			get { return currentType; }
			set
			{
				// Acts only on a real change, so assigning the same type does not trigger another
				// Refresh.
				if (currentType != value)
				{
					currentType = value;
					FirePropertyChanged("CurrentType");
					Refresh();
				}
			}
		}

		public IList<QKBDefinitionTypes> DefTypes
		{
			get;
			protected set;
		}

		public IList<IQKBDataType> DataTypes
		{
			get;
			protected set;
		}

		public IQKBDataType CurrentDataType
		{
			get { return currentDataType; }

			set
			{
				// A null value is ignored; any different non-null value is stored, announced and
				// followed by Refresh.
				if (currentDataType == null || value != null)
				{
					if (currentDataType != value)
					{
						currentDataType = value ?? DataTypes[0];
						FirePropertyChanged("CurrentDataType");
						Refresh();
					}
				}
			}
		}

		public bool IsGrouped
		{
			get { return isGrouped; }
			set
			{
				// Switches Items between the tree's visible rows and the flat list; Count is
				// re-announced because its meaning depends on this mode.
				if (isGrouped != value)
				{
					isGrouped = value;
					if (isGrouped)
					{
						Items = treeGridPM.VisibleItems;
					}
					else
					{
						Items = definitions;
					}
					FirePropertyChanged("Items");
					FirePropertyChanged("IsGrouped");
					FirePropertyChanged("Count");
				}
			}
		}

		private bool _showInherited = true;

		protected bool ShowInherited
		{
			get { return _showInherited; }
			set
			{
				_showInherited = value;
			}
		}

		public int Count
		{
			get
			{
				// When grouped this counts data-type rows, not definitions: five definitions under
				// two data types give 2.
				if (!IsGrouped)
				{
					return (definitions.Count);
				}
				return treeGridPM.RootItems.Count;
			}
		}

		#endregion Wizard Data

		#region Constructor

		public DefinitionsListPM(IQKBIconService svcIcon, IUnityContainer container, IEventAggregator aggregator, IQKBLocaleService svcLocale)
			: base(container, svcIcon, aggregator, svcLocale)
		{
			// currentType is set through the field, not the property, so no notification or
			// Refresh runs during construction.
			DefTypes = DefinitionsListPM.PopulateDefinitionTypes();
			currentType = QKBDefinitionTypes.AllDefinitions;

			treeGridPM = this.container.Resolve<ITreeGridPM>();

			definitions = new ObservableCollection<DefinitionItemPM>();
			tempDefList = new List<DefinitionItemPM>();
			tempDataTypeRootList = new List<DataTypeItemPM>();

			// The field is already false, so this assignment changes nothing, which is why Items
			// is assigned explicitly on the next line.
			IsGrouped = false;
			Items = definitions;
			this.aggregator.GetEvent<PreviewQKBReleasedEvent>().Subscribe(OnPreviewQKBReleased);
		}

		/// <summary>
		/// Returns every enum value except AllDefinitions, sorted by its display text in the
		/// current UI culture, with AllDefinitions inserted first.
		/// </summary>
		public static IList<QKBDefinitionTypes> PopulateDefinitionTypes()
		{
			var enumItems = Enum.GetValues(typeof(QKBDefinitionTypes));
			var unsortedList = new List<QKBDefinitionTypes>();
			for (int i = 0; i < enumItems.Length; i++)
			{
				unsortedList.Add((QKBDefinitionTypes)enumItems.GetValue(i));
			}
			unsortedList.Remove(QKBDefinitionTypes.AllDefinitions);
			var sortedList = unsortedList.OrderBy(item => new DefTypeToStringConverter().Convert(item, null, null, CultureInfo.CurrentUICulture).ToString()).ToList();
			sortedList.Insert(0, QKBDefinitionTypes.AllDefinitions);
			return sortedList;
		}

		#endregion Constructor
		#region meth ClearDataType

		/// <summary>
		/// Forces the next LoadDatatypes to fetch the data type list again.
		/// </summary>
		public void ClearDataType()
		{
			isDataTypeReady = false;
		}

		#endregion meth ClearDataType

		#region operator FindByID

		/// <summary>
		/// Searches the flat list by model ID; returns null when no entry matches.
		/// </summary>
		public DefinitionItemPM FindPM(IQKBDefinition newDef)
		{
			return definitions.FirstOrDefault(item => item.Model.ID == newDef.ID);
		}

		#endregion operator FindByID

		#region meth FindPMInTree

		/// <summary>
		/// Finds the definition's data-type row first, then the child with the same ID; returns
		/// null if either is missing.
		/// </summary>
		public DefinitionItemPM FindPMInTree(IQKBDefinition newDef)
		{
			DefinitionItemPM pm = null;
			DataTypeItemPM datatypepm = FindDataTypePM(newDef.DataType);
			if (datatypepm != null)
			{
				// The cast assumes every child of a data-type row is a DefinitionItemPM.
				pm = (DefinitionItemPM)datatypepm.ChildPMs.FirstOrDefault(item => (item as DefinitionItemPM).Model.ID == newDef.ID);
			}
			return pm;
		}

		#endregion meth FindPMInTree

		#region meth FindDataTypePM

		public DataTypeItemPM FindDataTypePM(IQKBDataType datatype)
		{
			// SingleOrDefault throws if two rows share an ID; OnEntityAdded only adds a row when
			// this lookup returns null.
			return tempDataTypeRootList.SingleOrDefault(item => item.Model.ID == datatype.ID);
		}

		#endregion meth FindDataTypePM


		/// <summary>
		/// Searches all data types along the locale chain for a definition with the same name
		/// (current-culture, case-insensitive) and definition type but a different data type name,
		/// for which QKBLocale.IsDescendant(its locale, current locale) holds.
		/// </summary>
		public IQKBDefinition FindOverrideWithDifferentDatatype(string name, IQKBDataType dataType, QKBDefinitionTypes defType)
		{
			var itemsToBeOverridden = GetDefinitionsIncludingOverriddens(QKBDataType.AllDataType, defType).Where(delegate(IQKBDefinition itemToBeOverridden)
			{
				if (String.Equals(itemToBeOverridden.Name, name, StringComparison.CurrentCultureIgnoreCase))
				{
					if (itemToBeOverridden.DefType.Equals(defType) && !String.Equals(itemToBeOverridden.DataType.Name, dataType.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						return QKBLocale.IsDescendant(itemToBeOverridden.Locale, locale);
					}
				}
				return false;
			});

			// The filter is deferred, so each Count, ElementAt and FirstOrDefault call runs it
			// again over the fetched list.
			if (itemsToBeOverridden.Count() == 1)
			{
				return itemsToBeOverridden.ElementAt(0);
			}

			// With several matches, a LocaleLocale entry wins over LocaleLanguage, which wins over
			// LocaleGlobal; if none has one of these types the result is null.
			if (itemsToBeOverridden.Count() > 1)
			{
				var overrideItem = itemsToBeOverridden.FirstOrDefault(oi => oi.Locale.LocaleType == "LocaleLocale");
				if (overrideItem == null)
				{
					overrideItem = itemsToBeOverridden.FirstOrDefault(oi => oi.Locale.LocaleType == "LocaleLanguage");
				}
				if (overrideItem == null)
				{
					overrideItem = itemsToBeOverridden.FirstOrDefault(oi => oi.Locale.LocaleType == "LocaleGlobal");
				}
				return overrideItem;
			}
			return null;
		}

		#region Check

		/// <summary>
		/// Check if item is the same with the list.
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		protected override bool ShouldHandle(IQKBEntity entity)
		{
			// A data type is handled, and a definition is handled only if it matches both filters.
			// AllDataType and AllDefinitions each let every value through.
			var should = base.ShouldHandle(entity) && (entity as IQKBDefinition != null || entity as IQKBDataType != null);
			if (should && entity as IQKBDefinition != null)
			{
				var def = entity as IQKBDefinition;
				// Example: with AllDataType and Match selected, a Match definition of any data
				// type passes while a Parse definition is rejected. Data types are never filtered
				// by these selections.
				should = (CurrentDataType.ID == QKBDataType.AllDataType.ID || def.DataType.ID == CurrentDataType.ID) &&
					((CurrentType == QKBDefinitionTypes.AllDefinitions) || def.DefType == CurrentType);
			}
			return should;
		}

		#endregion Check
		#region Events

		#region meth OnEntityAdded



		/// <summary>
		/// Adds the definition to the flat list and to its data-type row, creating the row when
		/// none exists, then recomputes override info because the new name may override or be
		/// overridden by an existing one.
		/// </summary>
		protected override void OnEntityAdded(IQKBEntity entity)
		{
			if (ShouldHandle(entity))
			{
				if ((entity as IQKBDefinition) != null)
				{
					var newDef = entity as IQKBDefinition;
					var pm = new DefinitionItemPM(svcIcon, newDef, null);
					// Appended at the end, not at the sorted position LoadDefintions would give
					// it.
					definitions.Add(pm);
					// try to find existing DataType.
					var datatypepm = FindDataTypePM(newDef.DataType);
					if (datatypepm == null)
					{
						datatypepm = new DataTypeItemPM(svcIcon, newDef.DataType, new List<IQKBDefinition> { newDef });
						treeGridPM.RootItems.Add(datatypepm);
						tempDataTypeRootList.Add(datatypepm);
					}
					else
					{
						datatypepm.AddDefinition(newDef);
					}
					UpdateDefinitionInfo(definitions, treeGridPM.RootItems);
				}
				else if (entity as IQKBDataType != null)
				{
					var newDataType = entity as IQKBDataType;
					// Appends the new data type to the selectable list, after the AllDataType
					// entry at index 0.
					DataTypes.Add(newDataType);
				}
			}
		}


		#endregion meth OnEntityAdded



		#region meth OnEntityDeleted
		/// <summary>
		/// A deleted definition leaves both views, and its data-type row is dropped once its last
		/// child is gone. A deleted data type that is currently selected first switches the
		/// selection to DataTypes[0] and queues a Refresh.
		/// </summary>
		protected override void OnEntityDeleted(IQKBEntity entity)
		{
			var refreshTable = false;
			if (ShouldHandle(entity))
			{
				if ((entity as IQKBDefinition) != null)
				{
					var def = (entity as IQKBDefinition);
					var oldPM = FindPM(def);
					if (oldPM != null)
					{
						definitions.Remove(oldPM);
						DataTypeItemPM datatypePM = FindDataTypePM(def.DataType);
						if (datatypePM != null)
						{
							datatypePM.RemoveDefinition(def);
							if (datatypePM.ChildPMs.Count == 0)
							{
								treeGridPM.RootItems.Remove(datatypePM);
								tempDataTypeRootList.Remove(datatypePM);
							}
						}
						UpdateDefinitionInfo(definitions, treeGridPM.RootItems);
					}
				}
				else if (entity as IQKBDataType != null)
				{
					var datatype = entity as IQKBDataType;
					if (currentDataType.ID == datatype.ID)
					{
						CurrentDataType = DataTypes[0];
						FirePropertyChanged("CurrentDataType");
						refreshTable = true;
					}
					DataTypes.Remove(datatype);
					var datatypepm = FindDataTypePM(datatype);
					if (datatypepm != null)
					{
						treeGridPM.RootItems.Remove(datatypepm);
						tempDataTypeRootList.Remove(datatypepm);
					}
				}
			}
			if (refreshTable)
			{
				// The refresh is queued on the UI dispatcher at Render priority rather than run
				// inline.
				uiDispatcher.BeginInvoke(DispatcherPriority.Render, (ThreadStart)(() =>
					   {
						   Refresh();
					   }));
			}
		}
		#endregion meth OnEntityDeleted



		#region meth OnEntityRenamed
		/// <summary>
		/// Renames both the flat and the tree PM, then recomputes override info, since overrides
		/// are matched by name.
		/// </summary>
		protected override void OnEntityRenamed(RenamedEventArgs renamedArgs)
		{
			IQKBEntity entity = renamedArgs.Entity;
			if (ShouldHandle(entity))
			{
				if ((entity as IQKBDefinition) != null)
				{
					var def = FindPM(entity as IQKBDefinition);
					if (def != null)
					{
						def.Name = renamedArgs.NewName;
						def.UpdateName();
						def.UpdateOwner();
						var defpm = FindPMInTree(entity as IQKBDefinition);
						if (defpm != null)
						{
							defpm.Name = renamedArgs.NewName;
							defpm.UpdateName();
							defpm.UpdateOwner();
						}
						UpdateDefinitionInfo(definitions, treeGridPM.RootItems);
					}
				}
				else if (entity as IQKBDataType != null)
				{
					var datatypePM = FindDataTypePM(entity as IQKBDataType);
					if (datatypePM != null)
					{
						// A data type rename only changes the row's Name; its definitions are not
						// touched.
						datatypePM.Name = renamedArgs.NewName;
					}
				}
			}
		}
		#endregion meth OnEntityRenamed



		#region meth OnEntityModified
		protected override void OnEntityModified(IQKBEntity entity)
		{
			base.OnEntityModified(entity);
			if (ShouldHandle(entity))
			{
				if ((entity as IQKBDefinition) != null)
				{
					// Deferred to the UI dispatcher; the lookups run inside the callback, so they
					// see the collections as they are then, and the null checks cover a definition
					// removed in the meantime.
					uiDispatcher.BeginInvoke(DispatcherPriority.Render, (ThreadStart)(() =>
						{
							var oldDef = FindPM(entity as IQKBDefinition);
							if (oldDef != null)
							{
								oldDef.UpdateOwner();
								var defPM = FindPMInTree(entity as IQKBDefinition);
								if (defPM != null)
								{
									defPM.UpdateOwner();
								}
							}
						}));
				}
				else if (entity as IQKBDataType != null)
				{
					// side note. Datatype is somewhat readonly. So we dont really have much to update here.
				}
			}
		}
		#endregion meth OnEntityModified


		#region meth OnEntityLocked
		/// <summary>
		/// Watch lock and unlocking
		/// </summary>
		/// <param name="entity"></param>
		protected override void OnEntityLocked(IQKBEntity entity)
		{
			UpdateLockEntity(entity, true);
		}
		#endregion meth OnEntityLocked



		#region meth OnEntityUnlocked
		/// <summary>
		/// Watch lock and unlocking
		/// </summary>
		/// <param name="entity"></param>
		protected override void OnEntityUnlocked(IQKBEntity entity)
		{
			UpdateLockEntity(entity, false);
		}
		#endregion meth OnEntityUnlocked


		#region meth UpdateLockEntity
		/// <summary>
		/// Refreshes the lock state on both the flat and the tree PM of a handled definition; data
		/// types are ignored.
		/// </summary>
		private void UpdateLockEntity(IQKBEntity entity, Boolean isLocked)
		{
			if (ShouldHandle(entity))
			{
				if ((entity as IQKBDefinition) != null)
				{
					var def = entity as IQKBDefinition;
					DefinitionItemPM defPM = FindPM(def);
					if (defPM != null)
					{
						defPM.UpdateIsLocked();
					}
					defPM = FindPMInTree(entity as IQKBDefinition);
					if (defPM != null)
					{
						defPM.UpdateIsLocked();
					}
				}
			}
		}
		#endregion meth UpdateLockEntity

		#endregion Events
		#region Helper

		#region LoadData

		#region meth LoadData
		/// <summary>
		/// Loads the actual data items from the service.
		/// </summary>
		protected override void LoadData()
		{
			// Data types must load first, since LoadDefintions reads CurrentDataType, which
			// LoadDatatypes sets.
			LoadDatatypes();
			LoadDefintions();
		}
		#endregion

		#region virtual protected void LoadDatatypes()

		protected virtual void LoadDatatypes()
		{
			if (!isDataTypeReady)
			{
				isDataTypeReady = true;
				const bool includeReference = true;
				// Index 0 is reserved for AllDataType, which the delete handler relies on when it
				// falls back to DataTypes[0].
				DataTypes = svcLocale.GetDataTypes(locale, includeReference);
				DataTypes.Insert(0, QKBDataType.AllDataType as IQKBDataType);


				IQKBDataType activeDataType = null;
				// Restores the earlier selection by matching data type name and locale name, since
				// the fetched list holds new objects; with no match, or when All was selected, it
				// falls back to AllDataType.
				if (currentDataType != null && currentDataType != QKBDataType.AllDataType)
				{
					activeDataType = DataTypes.FirstOrDefault(item => item.Name == currentDataType.Name && item.Locale != null && currentDataType.Locale.Name.Equals(item.Locale.Name));
				}

				CurrentDataType = activeDataType != null ? activeDataType : DataTypes[0];
			}
		}
		#endregion

		#region virtual protected void LoadDefintions()

		/// <summary>
		/// this is called after the locale was initiated.
		/// </summary>
		protected virtual void LoadDefintions()
		{
			// Skipped entirely when isCanceld is set, leaving the staging lists as they were.
			if (!isCanceld)
			{
				tempDataTypeRootList.Clear();
				tempDefList.Clear();

				var defs = GetDefinitionsIncludingOverriddens(CurrentDataType, CurrentType);

				// Flat order: name, then definition type text, data type name, locale name and
				// owner.
				tempDefList.AddRange(defs.OrderBy(item => item.Name).ThenBy(item => item.DefType.ToString()).
					ThenBy(item => item.DataType.Name).ThenBy(item => item.Locale.Name).ThenBy(item=>item.Owner).
					Select(item => new DefinitionItemPM(svcIcon, item, null)));

				// One tree row per data type ID, in the order each data type first appears in the
				// fetched list, not sorted.
				foreach (var defsGroup in defs.GroupBy(def => def.DataType.ID))
				{
					var dt = defsGroup.ElementAt(0).DataType;
					var pm = new DataTypeItemPM(svcIcon, dt,
						defsGroup.ToList());
					pm.IsExpanded = true;
					pm.IsExpanded = false;
					tempDataTypeRootList.Add(pm);
				}
			}
		}
		#endregion
		#endregion LoadData

		/// <summary>
		/// Walks from the current locale up through each Parent until null, collecting definitions
		/// from every level. Example: a locale with a parent and a grandparent makes three service
		/// calls. AllDataType selects the overload without a data type filter, and null results are
		/// skipped.
		/// </summary>
		private List<IQKBDefinition> GetDefinitionsIncludingOverriddens(IQKBDataType dataType, QKBDefinitionTypes defType)
		{
			List<IQKBDefinition> defs = new List<IQKBDefinition>();
			IQKBLocale l = locale;
			do
			{
				IList<IQKBDefinition> tempDefs =
					dataType == QKBDataType.AllDataType
						? svcLocale.GetDefinitions(l, defType, true)
						: svcLocale.GetDefinitions(l, dataType, defType, true);
				if (tempDefs != null)
				{
					defs.AddRange(tempDefs);
				}
				l = l.Parent;
			} while (l != null);

			// Distinct keeps the first definition of each ID, which is the one found at the locale
			// nearest the current one.
			defs = defs.Distinct(new QKBDefEqualityComparer()).ToList();

			return defs;
		}

		protected override void UpdateViewPM()
		{
			// Expanded rows are copied into a list before the clear so the snapshot survives it;
			// new rows with the same ID are expanded again.
			var expandingItems = treeGridPM.VisibleItems.Where(o => o.IsExpanded).ToList();
			definitions.Clear();
			treeGridPM.RootItems.Clear();
			foreach (var item in tempDefList)
			{
				definitions.Add(item);
			}
			foreach (var item in tempDataTypeRootList)
			{
				treeGridPM.RootItems.Add(item);
				if (expandingItems.FirstOrDefault(o => o.ID == item.ID) != null)
				{
					item.IsExpanded = true;
				}
			}
			// Recomputed after both views are filled, since it writes override info into both.
			UpdateDefinitionInfo(definitions, treeGridPM.RootItems);
			FirePropertyChanged("DataTypes");
			FirePropertyChanged("CurrentDataType");
			FirePropertyChanged("Count");
		}

		/// <summary>
		/// Maps a PM from before a reload to the rebuilt flat-list PM with the same model ID;
		/// returns the old item when there is no match or it is not a definition PM.
		/// </summary>
		public override object LocateItemPM(object oldItem)
		{
			object newItem = null;
			if (oldItem is DefinitionItemPM)
			{
				DefinitionItemPM oldDefPM = oldItem as DefinitionItemPM;
				newItem = definitions.SingleOrDefault(item => item.Model.ID == oldDefPM.Model.ID);
			}

			return newItem == null ? oldItem : newItem;
		}

		/// <summary>
		/// Updates only the flat PMs; the tree is left untouched.
		/// </summary>
		protected void UpdateDefinitionInfo(IList<DefinitionItemPM> defPMs)
		{
			UpdateDefinitionInfo(defPMs, null);
		}
		/// <summary>
		/// For each definition, looks for entries in the same list with the same name
		/// (current-culture, case-insensitive) and definition type for which
		/// QKBLocale.IsDescendant(def.Locale, other locale) holds, and stores the chosen entry's
		/// locale name in OverridenBy.
		/// </summary>
		protected void UpdateDefinitionInfo(IList<DefinitionItemPM> defPMs, IList<ITreeGridItemPM> treeGridPMs)
		{
			foreach (DefinitionItemPM def in defPMs)
			{
				bool changed = false;
				var internalMatches = defPMs.Where(overrideItem => String.Equals(overrideItem.Name, def.Name, StringComparison.CurrentCultureIgnoreCase) &&
					overrideItem.DefType == def.DefType && QKBLocale.IsDescendant(def.Locale, overrideItem.Locale));
				if (internalMatches.Count() == 1)
				{
					def.OverridenBy = internalMatches.ElementAt(0).Locale.Name;
					changed = true;
				}
				else if (internalMatches.Count() > 1)
				{
					var overrideItem = internalMatches.FirstOrDefault(oi => oi.Locale.LocaleType == "LocaleLocale" && oi.Locale.Parent.LocaleType == "LocaleLocale");
					if (overrideItem == null)
					{
						overrideItem = internalMatches.FirstOrDefault(oi => oi.Locale.LocaleType == "LocaleLocale");
					}
					if (overrideItem == null)
					{
						overrideItem = internalMatches.FirstOrDefault(oi => oi.Locale.LocaleType == "LocaleLanguage");
					}
					def.OverridenBy = overrideItem.Locale.Name;
					changed = true;
				}
				else
				{//Set to null explicitly
					// OverridenBy is cleared only when it holds a value, so unchanged entries are
					// not marked as changed.
					if (def.OverridenBy != null)
					{
						def.OverridenBy = null;
						changed = true;
					}
				}

				// Only changed entries are copied to the tree: the row whose ID equals the data
				// type name, and the child whose Name equals the definition ID with the same
				// locale and definition type.
				if (changed && treeGridPMs != null)
				{
					var pm = treeGridPMs.FirstOrDefault(dataType => dataType.ID == def.DataType.Name);
					if (pm != null)
					{
						var item = pm.ChildPMs.FirstOrDefault(defPM => defPM.Name == def.ID && ((DefinitionItemPM)defPM).Locale == def.Locale && ((DefinitionItemPM)defPM).DefType == def.DefType);
						if (item != null && item is DefinitionItemPM)
						{
							(item as DefinitionItemPM).OverridenBy = def.OverridenBy;
						}
					}
				}
			}
			// Fired once after the loop, not once per definition.
			FirePropertyChanged("Count");
		}


		#region methe OnPreviewQKBReleased
		/// <summary>
		/// Reacts only when the released QKB is the one the current locale belongs to: it sets the
		/// loading state and drops all loaded data.
		/// </summary>
		private void OnPreviewQKBReleased(IDMSQKB qkb)
		{
			if (locale.QKB.Equals(qkb))
			{
				IsLoading = true;
				ClearDefinitions();
			}
		}
		#endregion methe OnPreviewQKBReleased
		#region meth ClearDefinitions

		/// <summary>
		/// Clears the staging lists along with the visible ones, so a later UpdateViewPM cannot
		/// bring back stale rows.
		/// </summary>
		private void ClearDefinitions()
		{
			if (definitions != null)
			{
				definitions.Clear();
			}
			if (DataTypes != null)
			{
				DataTypes.Clear();
			}
			treeGridPM.RootItems.Clear();
			tempDataTypeRootList.Clear();
			tempDefList.Clear();
		}

		#endregion meth ClearDefinitions

		#endregion Helper

		/// <summary>
		/// Clears the data and unsubscribes before the base class disposes.
		/// </summary>
		public override void Dispose()
		{
			ClearDefinitions();
			aggregator.GetEvent<PreviewQKBReleasedEvent>().Unsubscribe(OnPreviewQKBReleased);
			base.Dispose();
		}
		#endregion Methods

		/// <summary>
		/// Treats two definitions as equal by ID alone; used by Distinct when merging the
		/// definitions of the locale chain.
		/// </summary>
		private class QKBDefEqualityComparer : IEqualityComparer<IQKBDefinition>
		{
			#region IEqualityComparer<IQKBDefinition> Members

			public bool Equals(IQKBDefinition x, IQKBDefinition y)
			{
				return x.ID == y.ID;
			}

			public int GetHashCode(IQKBDefinition obj)
			{
				return obj.ID.GetHashCode();
			}

			#endregion
		}
	}
}
