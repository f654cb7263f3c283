using System;
using System.Windows;
using System.Windows.Media;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>
    /// Gives the images of commands (actions), entity types and other places of the studio by their file name.
    /// </summary>
    public interface IIconService
    {
        /// <summary>The image of a command, e.g. "Delete16.png".</summary>
        ImageSource GetActionIcon(string name);

        /// <summary>An image by its path below the image folder, e.g. "Navigation/QkbAll16.png".</summary>
        ImageSource GetIcon(string relativePath);

        /// <summary>The image of an entity type, e.g. "Table".</summary>
        ImageSource GetTypeIcon(string type);

        /// <summary>The address of an image by its path below the image folder.</summary>
        Uri GetIconUri(string relativePath);

        /// <summary>The system image that goes with a message box image.</summary>
        ImageSource GetSystemImage(MessageBoxImage image);
    }
}
