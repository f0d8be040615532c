namespace Doozy.Properties
{
    /// <summary>
    /// The user's choices kept across restarts (Settings.settings).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Mono writes a setting that was not changed since the start as empty, so each one is
        /// set again before saving.
        /// </summary>
        public override void Save()
        {
            foreach (global::System.Configuration.SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
            base.Save();
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DCS")]
        public string savedDSTARType
        {
            get
            {
                return ((string)(this["savedDSTARType"]));
            }
            set
            {
                this["savedDSTARType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DCS001")]
        public string savedDCSDSTARReflector
        {
            get
            {
                return ((string)(this["savedDCSDSTARReflector"]));
            }
            set
            {
                this["savedDCSDSTARReflector"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C")]
        public string savedDCSDSTARModule
        {
            get
            {
                return ((string)(this["savedDCSDSTARModule"]));
            }
            set
            {
                this["savedDCSDSTARModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("REF001")]
        public string savedREFDSTARReflector
        {
            get
            {
                return ((string)(this["savedREFDSTARReflector"]));
            }
            set
            {
                this["savedREFDSTARReflector"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C")]
        public string savedREFDSTARModule
        {
            get
            {
                return ((string)(this["savedREFDSTARModule"]));
            }
            set
            {
                this["savedREFDSTARModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("XLX000")]
        public string savedXLXDSTARReflector
        {
            get
            {
                return ((string)(this["savedXLXDSTARReflector"]));
            }
            set
            {
                this["savedXLXDSTARReflector"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C")]
        public string savedXLXDSTARModule
        {
            get
            {
                return ((string)(this["savedXLXDSTARModule"]));
            }
            set
            {
                this["savedXLXDSTARModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("XRF757")]
        public string savedXRFDSTARReflector
        {
            get
            {
                return ((string)(this["savedXRFDSTARReflector"]));
            }
            set
            {
                this["savedXRFDSTARReflector"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C")]
        public string savedXRFDSTARModule
        {
            get
            {
                return ((string)(this["savedXRFDSTARModule"]));
            }
            set
            {
                this["savedXRFDSTARModule"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("JPN001")]
        public string savedJPNDSTARReflector
        {
            get
            {
                return ((string)(this["savedJPNDSTARReflector"]));
            }
            set
            {
                this["savedJPNDSTARReflector"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C")]
        public string savedJPNDSTARModule
        {
            get
            {
                return ((string)(this["savedJPNDSTARModule"]));
            }
            set
            {
                this["savedJPNDSTARModule"] = value;
            }
        }
    }
}
