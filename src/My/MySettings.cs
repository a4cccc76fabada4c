/*
 * Keeps the window size and location as per-user settings in one shared instance, which Program
 * saves after the form closes.
 */
using System.Configuration;
using System.Drawing;

namespace TrainingSW2019.My
{
    internal sealed class MySettings : ApplicationSettingsBase
    {
        /// <summary>
        /// The default string is converted to a Size until a user value has been stored.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("800, 600")]
        public Size Form_Size
        {
            get { return (Size)this["Form_Size"]; }
            set { this["Form_Size"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("100, 100")]
        public Point Form_Location
        {
            get { return (Point)this["Form_Location"]; }
            set { this["Form_Location"] = value; }
        }
    }

    internal static class MySettingsProperty
    {
        internal static readonly MySettings Settings = new MySettings();
    }
}
