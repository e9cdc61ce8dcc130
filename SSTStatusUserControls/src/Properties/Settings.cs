namespace SSTStatus.Properties
{
    /// <summary>
    /// The control's settings; a host overrides them in its config, under applicationSettings.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Size of the PDF export against the grid's own.
        /// </summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("0.7")]
        public float ExportScaleFactor
        {
            get { return (float)this["ExportScaleFactor"]; }
        }
    }
}
