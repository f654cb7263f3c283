using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    /// <summary>
    /// Common identity and location data for an editable knowledge-base entity.
    /// </summary>
    public interface IQKBEditorEntity : IEntity
    {
        /// <summary>
        /// Gets the QKB path.
        /// </summary>
        /// <value>The QKB path.</value>
        string QKBPath { get; }

        /// <summary>
        /// Gets or sets the name of the short.
        /// </summary>
        /// <value>The name of the short.</value>
        string ShortName { get; set; }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>The file path.</value>
        string FilePath { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the locale.
        /// </summary>
        /// <value>The locale.</value>
        string Locale { get; set; }
    }
}
