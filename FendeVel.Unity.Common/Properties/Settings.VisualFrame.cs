/*
 * Holds four user-scoped numbers for the position and size of a floating panel window, each read
 * back by casting the stored value to double.
 */
using System.Configuration;
using System.Diagnostics;

namespace FendeVel.Unity.Common.Properties
{
    /// <summary>Where a floating (undocked) panel window was last placed; NaN until it has been placed once.</summary>
    public sealed partial class Settings
    {
        /// <summary>
        /// NaN never equals itself, so a caller has to test for "not placed yet" with double.IsNaN,
        /// not ==.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("NaN")]
        public double ShellVisualFrameViewLeft
        {
            get { return (double)this["ShellVisualFrameViewLeft"]; }
            // Writes only into the settings object; the value lasts past the session once Save is
            // called on it.
            set { this["ShellVisualFrameViewLeft"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("NaN")]
        public double ShellVisualFrameViewTop
        {
            get { return (double)this["ShellVisualFrameViewTop"]; }
            set { this["ShellVisualFrameViewTop"] = value; }
        }

        /// <summary>
        /// Width 400 and height 300 apply until a size has been saved.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("400")]
        public double ShellVisualFrameViewWidth
        {
            get { return (double)this["ShellVisualFrameViewWidth"]; }
            set { this["ShellVisualFrameViewWidth"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("300")]
        public double ShellVisualFrameViewHeight
        {
            get { return (double)this["ShellVisualFrameViewHeight"]; }
            set { this["ShellVisualFrameViewHeight"] = value; }
        }
    }
}
