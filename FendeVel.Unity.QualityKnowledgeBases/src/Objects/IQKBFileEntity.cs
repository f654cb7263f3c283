using System;
using System.IO;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects {

	/// <summary>
	/// Represents <see cref="IQKBEntity"/> that is a part of the File System.
	/// </summary>
	/// <remarks>
	/// Long file name is equal to: <c>locale.ISOName + "\\" + ShortName + "." + this.LocaleType</c>,
	/// for example: <i>"enUSA\email.ENUSA"</i>.
	/// </remarks>
	/// <seealso cref="IQKBEntity"/>
	/// <seealso cref="ShortName"/>
	public interface IQKBFileEntity : IQKBEntity, IDisposable {

		/// <summary>
		/// Gets a short file name.
		/// </summary>
		string ShortName { get; }
		/// <summary>
		/// Gets/sets a description on file.
		/// </summary>
		/// <remarks>
		/// Call <see cref="IQKBEntity.Save"/> or <see cref="IQKBEntity.SaveAs(string)"/> to save changes.
		/// </remarks>
		string Description { get; set; }
		/// <summary>
		/// Gets a file path
		/// </summary>
		/// <remarks>
		/// Long file name is equal to: <c>locale.ISOName + "\\" + ShortName + "." + this.LocaleType</c>,
		/// for example: <i>"enUSA\email.ENUSA"</i>.
		/// </remarks>
		string FilePath { get; }
	}
}
