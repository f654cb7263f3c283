/*
 * Loads images packed into the images folder of a component assembly through WPF pack URIs.
 * Scheme-entry icons are cached by column name, so each one is decoded once per service instance.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.Views.PropertiesView;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace FendeVel.Unity.CustomizeEditors.Services
{
    public class CustomizeIconService : ICustomizeIconService
    {
        private Uri GetURI(string relativePath)
        {
            return new Uri("pack://application:,,,/Unity.CustomizeEditors;component/images/" + relativePath);
        }

        public ImageSource GetIcon(string relativePath)
        {
            return BitmapFrame.Create(GetURI(relativePath));
        }

        private ImageSource GetTypeIcon(string type, string property, bool isStandard)
        {
            string file = "";

            // Example: type SchemeEntry with property Name and isStandard false gives
            // SchemeEntryName20x16.png; an empty or null property gives SchemeEntry16.png.
            if (string.IsNullOrEmpty(property) | isStandard)
            {
                file = type + property + "16.png";
            }
            else
            {
                file = type + property + "20x16.png";
            }

            return GetIcon(file);
        }
        
        public ImageSource GetSchemeEntryIcon(string EntryColumn)
        {
            string Key = "SchemeEntry_" + EntryColumn;

            // A null column makes the key SchemeEntry_ and loads SchemeEntry16.png; later calls
            // return the cached instance.
            if ( !dicImageSourceCache.ContainsKey(Key) )
            {
                dicImageSourceCache.Add(Key, GetTypeIcon("SchemeEntry", EntryColumn, false));
            }

            return dicImageSourceCache[Key];
        }

        private Dictionary<string, ImageSource> dicImageSourceCache = new Dictionary<string, ImageSource>();
    }
}
