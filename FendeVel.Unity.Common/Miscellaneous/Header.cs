/*
 * Holds a view's header values, set once by a constructor and never changed afterwards since every
 * setter is private.
 */
using System.Windows.Media;

namespace FendeVel.Unity.Common.Miscellaneous
{
    /// <summary>A view's header: short and long name, with icons when it has them.</summary>
    public class Header : IHeader
    {
        /// <summary>
        /// Chains to the full constructor with null for both icons, so a header made here has
        /// SmallIcon and LargeIcon null.
        /// </summary>
        public Header(string shortName, string longName)
            : this(shortName, longName, null, null)
        {
        }

        public Header(string shortName, string longName, ImageSource smallIcon, ImageSource largeIcon)
        {
            ShortName = shortName;
            LongName = longName;
            SmallIcon = smallIcon;
            LargeIcon = largeIcon;
        }

        public string ShortName { get; private set; }

        public string LongName { get; private set; }

        public ImageSource SmallIcon { get; private set; }

        public ImageSource LargeIcon { get; private set; }
    }
}
