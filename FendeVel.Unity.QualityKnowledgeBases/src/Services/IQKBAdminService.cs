using System.Collections.Generic;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.Services {
    /// <summary>
    /// Provides methods to administrate available qualtiy knowledge bases and application
    /// default settigns.
    /// </summary>
    /// <remarks>
    /// To be more precised, "qualitiy knowledge base" should be read as:
    /// "quality knowledge base and .config file that was created in PAS
    /// to interact with FendeVel Dataqualitsy Master Services Directory fro PAS. "
    /// For now there is no currenlty documented PAS-API to do so nativly.
    /// </remarks>
    public interface IQKBAdminService {

        /// <summary>
        /// Shared defaults may need rights the current user lacks; check this before offering to
        /// change them.
        /// </summary>
        bool CanWriteSystemSettings { get; }

        /// <summary>
        /// Changes made through AddQKB and RemoveQKB are kept only after SaveQKBs is called.
        /// </summary>
        IList<IDMSQKB> QKBs { get; }

        void AddQKB(IDMSQKB qkb);

        bool RemoveQKB(IDMSQKB qkb);

        /// <summary>
        /// An entry can stay listed while its files are gone; this checks the disk, not the list.
        /// </summary>
        bool ExistsOnDisk(IDMSQKB qkb);

        /// <summary>
        /// Looks up by name only; use the overload with isPrivate to tell a private entry from a
        /// shared one of the same name.
        /// </summary>
        bool Exists(string name);

        bool Exists(string name, bool isPrivate);

        void RefreshHasPermissionToRead(IDMSQKB qkb);
        void RefreshHasPermissionToEdit(IDMSQKB qkb);

        /// <summary>
        /// Additionally refreshes information about is qkb locked by another process or not.
        /// </summary>
        /// <param name="qkb"></param>
        void RefreshIsLockedByAnotherProcess(IDMSQKB qkb);

        /// <summary>
        /// Clears information about is qkb default.
        /// </summary>
        /// <param name="qkb"></param>
        void ClearDefault(IDMSQKB qkb);

        /// <summary>
        /// Saves changes made to QKBs list.
        /// </summary>
        void SaveQKBs();
    }

}
