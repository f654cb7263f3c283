/*
 * Turns image files into frozen WPF bitmaps and keeps each one in a dictionary under a lock, so
 * one instance can serve callers on several threads. A file found missing is stored as null, so it
 * is looked up once. Command and type images are sub-paths of the same folder. Message-box images
 * come from the Windows system icons instead of files and are not cached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>
    /// Reads images from the image folder beside the program (Images/, with Actions/ for commands and Types/ for
    /// entity types), once each. An image that isn't there gives null, and the control shows no image.
    /// </summary>
    public class IconService : IIconTypeCacheService
    {
        private readonly string imageFolder;
        /// <summary>
        /// Keys ignore case, so "Delete16.png" and "delete16.png" share one entry; a null value
        /// marks a file that was not there.
        /// </summary>
        private readonly Dictionary<string, ImageSource> cache = new Dictionary<string, ImageSource>(StringComparer.OrdinalIgnoreCase);

        public IconService()
            : this(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images"))
        {
        }

        public IconService(string imageFolder)
        {
            this.imageFolder = imageFolder;
        }

        public ImageSource GetActionIcon(string name)
        {
            return GetIcon(Path.Combine("Actions", name));
        }

        public ImageSource GetTypeIcon(string type)
        {
            // E.g. type "Table" gives "Types" combined with "Table16.png".
            return GetIcon(Path.Combine("Types", type + "16.png"));
        }

        public ImageSource GetIcon(string relativePath)
        {
            // Returns before the lock and the cache, since a null key can't go in the dictionary.
            if (string.IsNullOrEmpty(relativePath)) return null;
            lock (cache)
            {
                ImageSource image;
                // A cached null also returns here, so a file added later is not seen by this
                // instance.
                if (cache.TryGetValue(relativePath, out image)) return image;
                string path = GetPath(relativePath);
                if (File.Exists(path))
                {
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    // OnLoad reads the whole file during EndInit, so the bitmap no longer needs
                    // the file afterwards.
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.UriSource = new Uri(path, UriKind.Absolute);
                    bitmap.EndInit();
                    // Freezing makes the bitmap read-only, so the cached instance can be shared
                    // across threads.
                    bitmap.Freeze();
                    image = bitmap;
                }
                // Stores the result even when it is null.
                cache[relativePath] = image;
                return image;
            }
        }

        public Uri GetIconUri(string relativePath)
        {
            // Unlike GetIcon, this neither checks that the file exists nor returns early on empty
            // input; a null path fails in GetPath.
            return new Uri(GetPath(relativePath), UriKind.Absolute);
        }

        public ImageSource GetSystemImage(MessageBoxImage image)
        {
            Icon icon;
            switch (image)
            {
                case MessageBoxImage.Error: icon = SystemIcons.Error; break;
                case MessageBoxImage.Warning: icon = SystemIcons.Warning; break;
                case MessageBoxImage.Question: icon = SystemIcons.Question; break;
                case MessageBoxImage.Information: icon = SystemIcons.Information; break;
                default: return null;
            }
            // Int32Rect.Empty takes the whole icon; each call makes a new bitmap.
            BitmapSource source = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            source.Freeze();
            return source;
        }

        private string GetPath(string relativePath)
        {
            // Forward slashes become the platform separator: "Navigation/QkbAll16.png" becomes the
            // image folder, then Navigation, then QkbAll16.png.
            return Path.Combine(imageFolder, relativePath.Replace('/', Path.DirectorySeparatorChar));
        }
    }
}
