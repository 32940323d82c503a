namespace GtoMove.Properties
{
    /// <summary>
    /// User settings kept across runs: the machine parameters pulse duration [uS] and steps per millimeter.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("10")]
        public int tpuls
        {
            get { return (int)this["tpuls"]; }
            set { this["tpuls"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("100")]
        public int stps
        {
            get { return (int)this["stps"]; }
            set { this["stps"] = value; }
        }
    }
}
