using FendeVel.Unity.Common.Objects;
using System.Windows.Controls;
using System.Windows;
using FendeVel.Unity.Common.Properties;
using FendeVel.BlueFusionPP;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    /// <summary>
    /// A scheme is both an editor entity and a map of string pairs, with extra matching options on
    /// top.
    /// </summary>
    public interface IScheme :
        IQKBEditorEntity,
        IEntity,
        IMap
    {
        /// <summary>
        /// Gets or sets the type of the apply.
        /// </summary>
        /// <value>The type of the apply.</value>
        ApplyTypes ApplyType { get; set; }
        /// <summary>
        /// Gets or sets the chop table ID.
        /// </summary>
        /// <value>The chop table ID.</value>
        string ChopTableID { get; set; }
        /// <summary>
        /// Gets or sets the match definition ID.
        /// </summary>
        /// <value>The match definition ID.</value>
        string MatchDefinitionID { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is case sensitive.
        /// </summary>
        /// <value><c>true</c> if this instance is case sensitive; otherwise, <c>false</c>.</value>
        bool IsCaseSensitive { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is trim space.
        /// </summary>
        /// <value><c>true</c> if this instance is trim space; otherwise, <c>false</c>.</value>
        bool IsTrimSpace { get; set; }
        /// <summary>
        /// Gets or sets the sensitivity.
        /// </summary>
        /// <value>The sensitivity.</value>
        int Sensitivity { get; set; }
        /// <summary>
        /// Inits the options.
        /// </summary>
        /// <param name="errMsg">The err MSG.</param>
        /// <returns></returns>
        bool InitOptions(out string errMsg);
        /// <summary>
        /// Saves the scheme's options and returns false on failure, with the reason in errMsg.
        /// </summary>
        bool SaveSettings(out string errMsg);
    }
}
