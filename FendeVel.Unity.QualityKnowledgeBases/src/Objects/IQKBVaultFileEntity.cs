using FendeVel.Unity.Common.Objects;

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
    public interface IQKBVaultFileEntity : IEntity {

        /// <summary>
        /// Gets a short file name.
        /// </summary>
        string ShortName { get; }
        /// <summary>
        /// Gets the ISO name of the locale the file belongs to.
        /// </summary>
        string LocaleISOName { get; }
    }
}
