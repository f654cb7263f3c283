using System.ComponentModel;
using FendeVel.Unity.Common.Objects;
using System;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects {
	/// <summary>
	/// A quality knowledge base entry as listed by the administration service, carrying its
	/// location, visibility and lock state.
	/// </summary>
	public interface IDMSQKB : IEntity, INotifyPropertyChanged {
		string Key { get; set; }
		string SecondaryKey { get; set; }
		string Path { get; set; }
		string Version { get; }
		string Product { get; }
		/// <summary>
		/// Private entries are told apart from shared ones by Exists(name, isPrivate) in the admin
		/// service.
		/// </summary>
		bool IsPrivate { get; set; }
		bool IsActiveForApp { get; set; }
		bool IsActiveForCurrentUser { get; set; }
		bool IsActiveForAllUser { get; set; }
        /// <summary>
        /// Returns true if qkb is locked by another process.
        /// </summary>
        bool IsLockedByAnotherProcess { get; set; }
        /// <summary>
        /// Returns true if qkb is locked by the current process.
        /// </summary>
        bool IsLockedByThisProcess { get; set; }
        /// <summary>
        /// Returns true if qkb is locked by any process.
        /// </summary>
        bool IsLocked { get; }
        /// <summary>
        /// These flags are set from outside; RefreshHasPermissionToRead and
        /// RefreshHasPermissionToEdit in the admin service update them.
        /// </summary>
        bool HasPermissionToRead { get; set; }
        bool HasPermissionToEdit { get; set; }
        bool IsReadOnly { get; }
        void SetName(string Name);
		/// <summary>
		/// ClearDefault and the Refresh methods of the admin service act on the same entry, so
		/// callers outside that service should not rely on these flags staying current.
		/// </summary>
		void Reset();
	}
}
