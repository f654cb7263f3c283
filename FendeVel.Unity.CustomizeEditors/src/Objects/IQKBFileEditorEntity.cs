using System;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.Common.Objects;
namespace FendeVel.Unity.CustomizeEditors.Objects
{
    /// <summary>
    /// Re-declares the file entity's members as writable so the editor can change them, and is
    /// disposable.
    /// </summary>
    public interface IQKBFileEditorEntity : IQKBFileEntity, IDisposable
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        new string Name { get; set; }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        new string Description { get; set; }
        /// <summary>
        /// Gets or sets the locale.
        /// </summary>
        /// <value>The locale.</value>
        new IQKBLocale Locale { get; set; }
        /// <summary>
        /// Gets or sets the name of the short.
        /// </summary>
        /// <value>The name of the short.</value>
        new string ShortName { get; set; }
        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>The file path.</value>
        new string FilePath { get; set; }
    }
}
