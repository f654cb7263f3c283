/*
 * Contract for working with one open quality knowledge base at a time: opening and closing it,
 * loading its locale tree, and querying, creating, duplicating, deleting, locking, name-checking
 * and finding usages of its files, data types and definitions. Members in the current-QKB region
 * take no QKB argument and act on CurrentQKB. The dirty flags report unsaved edits, which Save or
 * SaveAndReload write out.
 */
using System.Collections.Generic;
using System.Windows.Media;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.QualityKnowledgeBases.Services {
	/// <summary>
	/// Provides methods to interact with Quality KnowledgeBase is the 
	/// Quality KnowledgeBase terms. 
	/// </summary>
	/// <remarks>
	/// Within this services locales are the only one being singletons,
	/// so let's threat other qkb-entities as non-singletones.
	/// </remarks>
	public interface IQKBLocaleService {

		bool IsOpened(IDMSQKB qkb);
        bool IsLockedByAnotherProcess(IDMSQKB qkb);

		bool OpenQKB(IDMSQKB qkb);
		/// <summary>
		/// Takes no argument, so it acts on whichever QKB OpenQKB made current.
		/// </summary>
		void CloseQKB();

		IDMSQKB CurrentQKB { get; }
		IQKBLocale GetRootLocale(IDMSQKB qkb);
		IList<IQKBLocale> LoadLocales(IDMSQKB qkb);
		void ClearLocalesCache(IDMSQKB qkb);
		IQKBLocale GetLocale(string localeISO);

		bool IsLibraryLoaded(string fileShortName);
		bool ExistsOnDisk(IQKBEntity entity);

		ImageSource GetLocaleIcon(IQKBLocale locale);

		#region Current qkb

		bool IsCurrentQKBDirty { get; }
		bool IsCurrentQKBAdminDirty { get; }
        int OpenedQBKEntitiesCount { get; }
		IList<IQKBEntity> OpenedQBKEntities { get; }

		/// <summary>
		/// Same as the overload above, but for CurrentQKB.
		/// </summary>
		IList<IQKBLocale> LoadLocales();
		bool Save();
		bool SaveAndReload();
		void UnloadQKB();
		bool ReloadQKB();

		string GetLocaleISONameFor(string fileName);
		string GetLocaleDescriptionFor(string fileFriendlyName, string fileType);

		IQKBDefinition GetDefinition(IQKBLocale locale, QKBDefinitionTypes type, string name);

		/// <summary>
		/// IncludeParentDefinitions concerns the chain of Parent locales that IQKBLocale exposes;
		/// the overload below drops the data type argument.
		/// </summary>
		IList<IQKBDefinition> GetDefinitions(IQKBLocale locale, IQKBDataType datatype,
				QKBDefinitionTypes type, bool IncludeParentDefinitions);

		IList<IQKBDefinition> GetDefinitions(IQKBLocale locale, 
			QKBDefinitionTypes type, bool IncludeParentDefinitions);

		IList<IQKBFileEntity> GetFiles(IQKBLocale locale, string fileType);

		IList<IQKBFileEntity> GetFiles(IQKBLocale locale, string fileType, int filter);

		IList<IQKBDataType> GetDataTypes(IQKBLocale locale, bool includeParentDatatypes);

        /// <summary>
        /// Only locales are singletons in this service, so the returned entity can be a different
        /// instance; callers should go on with the return value.
        /// </summary>
        IQKBEntity RefreshQKBEntity(IQKBEntity qkbEntity);

		IQKBFileEntity AddQKBFile(IQKBLocale locale, string type, string newName, string description);

		IQKBDataType AddDataType(IQKBLocale locale, string newName);

		IQKBDefinition AddDefinition(IQKBLocale locale,
				IQKBDataType datatype, QKBDefinitionTypes type, string newName);

        IQKBDataType Duplicate(IQKBDataType dataType, string name);

		IQKBDefinition Duplicate(IQKBDefinition definition, string name);

		IQKBFileEntity Duplicate(IQKBFileEntity file, string name);

		/// <summary>
		/// The default-name helpers give starting names for Add and Duplicate, which the Check*Name
		/// methods below can then validate.
		/// </summary>
		string CreateDefaultCopyName(IQKBFileEntity file);

		string CreateDefaultCopyName(IQKBDefinition definition);

		string CreateDefaultQKBFileName(IQKBLocale locale, string fileType);

		string CreateDefaultDefintionName(IQKBLocale locale, QKBDefinitionTypes type);
		
        // Delete
		bool Delete(IQKBDefinition definition);

		bool Delete(IQKBDataType dataType);

		bool Delete(IQKBFileEntity file);

		IList<Usage> FindUsage(IQKBFileEntity file);

		IList<Usage> FindUsage(IQKBDefinition definition);

		IList<Usage> FindUsage(IQKBDataType datatype);

        IList<Usage> FindUsage(IQKBVaultFileEntity file);

		/// <summary>
		/// Returns a CheckNameResult rather than a bool, so callers can tell the reason a name is
		/// rejected.
		/// </summary>
		CheckNameResult CheckFileName(IQKBLocale locale, string newName, string fileType);

		CheckNameResult CheckDefinitionName(IQKBLocale locale, QKBDefinitionTypes definitionType, string newName);

		CheckNameResult CheckDatatypeName(IQKBLocale locale, string newName);

        CheckNameResult CheckDatatypeTokenName(IQKBLocale locale, string datatypeName, string tokenName);

		/// <summary>
		/// Service-level lock for any entity; IQKBDataType also has its own Lock and Unlock, each
		/// returning a bool.
		/// </summary>
		bool LockEntity(IQKBEntity entity);

		bool UnlockEntity(IQKBEntity entity);

        /// <summary>
        /// FindOverride and FindOverriddenBy look in the two opposite directions of the override
        /// relation that IOverriddable exposes as OverriddenBy.
        /// </summary>
        IQKBDataType FindOverride(IQKBDataType dataType);
        IQKBDefinition FindOverride(IQKBDefinition definition);

        IQKBDataType FindOverriddenBy(IQKBDataType dataType);
        IQKBDefinition FindOverriddenBy(IQKBDefinition definition);

        /// <summary>
        /// Load error logs are fetched per locale; their list type is what
        /// IErrorLogDlgPresenter.Logs accepts.
        /// </summary>
        IList<ErrorLog> GetLoadErrorLogs(IQKBLocale locale);

        void ClearNewErrorLog();

        #endregion
    }
}
