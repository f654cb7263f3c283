using System.Collections.Generic;
using System.Windows.Threading;
using FendeVel.Unity.Common.Objects;
using System.Drawing;

namespace FendeVel.Unity.CustomizeEditors.PFD
{
    /// <summary>
    /// A diagram node with its position, size, colours, validity state and links to neighbouring
    /// nodes.
    /// </summary>
    public interface IPFDNode : IEntity
    {
        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        string Title { get; }

        /// <summary>
        /// Gets the X.
        /// </summary>
        /// <value>The X.</value>
        int X { get; }

        /// <summary>
        /// Gets the Y.
        /// </summary>
        /// <value>The Y.</value>
        int Y { get; }

        /// <summary>
        /// Sets the x.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="resize">if set to <c>true</c> [resize].</param>
        void SetX(int x, bool resize);

        /// <summary>
        /// Sets the y.
        /// </summary>
        /// <param name="y">The y.</param>
        /// <param name="resize">if set to <c>true</c> [resize].</param>
        void SetY(int y, bool resize);

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        uint Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        uint Height { get; set; }

        /// <summary>
        /// Gets or sets the color of the background.
        /// </summary>
        /// <value>The color of the background.</value>
        Color BackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        /// <value>The color of the border.</value>
        Color BorderColor { get; set; }

        /// <summary>
        /// Gets the default color of the background.
        /// </summary>
        /// <value>The default color of the background.</value>
        Color DefaultBackgroundColor { get; }

        /// <summary>
        /// Gets the default color of the border.
        /// </summary>
        /// <value>The default color of the border.</value>
        Color DefaultBorderColor { get; }

        /// <summary>
        /// Gets the comment.
        /// </summary>
        /// <value>The comment.</value>
        string Comment { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        bool IsValid { get; }

        /// <summary>
        /// Text describing what the node still lacks; read it together with IsValid.
        /// </summary>
        string MissingInformation { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid cache avaliable.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is valid cache avaliable; otherwise, <c>false</c>.
        /// </value>
        bool IsValidCacheAvaliable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is sub text cache avaliable.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is sub text cache avaliable; otherwise, <c>false</c>.
        /// </value>
        bool IsSubTextCacheAvaliable { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is deprecated.
        /// </summary>
        /// <value><c>true</c> if this instance is deprecated; otherwise, <c>false</c>.</value>
        bool IsDeprecated { get; }

        /// <summary>
        /// Gets the deprecated replacement.
        /// </summary>
        /// <value>The deprecated replacement.</value>
        string DeprecatedReplacement { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is disabled.
        /// </summary>
        /// <value><c>true</c> if this instance is disabled; otherwise, <c>false</c>.</value>
        bool IsDisabled { get; }

        /// <summary>
        /// Gets the inconnects.
        /// </summary>
        /// <value>The inconnects.</value>
        IList<IPFDNode> Inconnects { get;}

        /// <summary>
        /// Gets the group.
        /// </summary>
        /// <value>The group.</value>
        IPFDGroup Group { get; }

        /// <summary>
        /// Gets the subtext.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        int GetSubtext(int index, ref string subtext);       

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is changing collapse or expand.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is changing collapse or expand; otherwise, <c>false</c>.
        /// </value>
        bool IsChangingCollapseOrExpand { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is can be removed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is can be removed; otherwise, <c>false</c>.
        /// </value>
        bool IsCanBeRemoved { get; }

        /// <summary>
        /// The neighbour links can be set, while the step targets are read-only and determined by
        /// the node.
        /// </summary>
        IPFDNode PreviousNode { get; set; }
        IPFDNode NextNode { get; set; }
        IPFDNode PreviousStepNode { get; }
        IPFDNode NextStepNode { get; }
    }
}
