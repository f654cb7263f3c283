using FendeVel.Unity.Common.Objects;
using System.Collections.Generic;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects {

	/// <summary>
	/// Represents entity that is a locale within QKB. Also qkb locale can be a child or a parent locale.
	/// </summary>
	public interface IQKBLocale : IEntity {
		/// <summary>
		/// Gets a qauality knowledge base this entity belongs to.
		/// </summary>
		IDMSQKB QKB { get; }
		/// <summary>
		/// Gets a locale ISO name.
		/// </summary>
		string ISOName { get; }
		/// <summary>
		/// Gets a locale type
		/// </summary>
		string LocaleType { get; }
		/// <summary>
		/// Gets a parent locale. Can be null.
		/// </summary>
		IQKBLocale Parent { get; }
		/// <summary>
		/// Gets a list of children locales.
		/// </summary>
		IList<IQKBLocale> ChildrenLocale { get; }
		/// <summary>
		/// Gets/sets true if everything inside the locale is readonly.
		/// </summary>
		/// <remarks>
		/// Settible for testing porpuses.
		/// </remarks>
		bool IsReadOnly { get; set; }
		/// <summary>
		/// Gets true if this locale licensed for use at this machine.
		/// </summary>
		bool IsLicensed { get; }
	}
}
