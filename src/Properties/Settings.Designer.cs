using System.Configuration;

namespace Norrivex.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Registered
        {
            get
            {
                return ((bool)(this["Registered"]));
            }
            set
            {
                this["Registered"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public long ID_user
        {
            get
            {
                return ((long)(this["ID_user"]));
            }
            set
            {
                this["ID_user"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("it-IT")]
        public string lang
        {
            get
            {
                return ((string)(this["lang"]));
            }
            set
            {
                this["lang"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=(LocalDB)\\v11.0;AttachDbFilename=\"|DataDirectory|\\db\\NORRIVEX.md" +
            "f\";Integrated Security=True;Connect Timeout=30")]
        public string LocalDBConnectionString
        {
            get
            {
                return ((string)(this["LocalDBConnectionString"]));
            }
            set
            {
                this["LocalDBConnectionString"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserName
        {
            get
            {
                return ((string)(this["UserName"]));
            }
            set
            {
                this["UserName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DbOnline
        {
            get
            {
                return ((bool)(this["DbOnline"]));
            }
            set
            {
                this["DbOnline"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserType
        {
            get
            {
                return ((string)(this["UserType"]));
            }
            set
            {
                this["UserType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NORRIVEXConnectionString
        {
            get
            {
                return ((string)(this["NORRIVEXConnectionString"]));
            }
            set
            {
                this["NORRIVEXConnectionString"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SewerSuitable
        {
            get
            {
                return ((bool)(this["SewerSuitable"]));
            }
            set
            {
                this["SewerSuitable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RadiantPanelsSuitable
        {
            get
            {
                return ((bool)(this["RadiantPanelsSuitable"]));
            }
            set
            {
                this["RadiantPanelsSuitable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SolarPanelsSuitable
        {
            get
            {
                return ((bool)(this["SolarPanelsSuitable"]));
            }
            set
            {
                this["SolarPanelsSuitable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WwsSuitable
        {
            get
            {
                return ((bool)(this["WwsSuitable"]));
            }
            set
            {
                this["WwsSuitable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SoilDrainageSuitable
        {
            get
            {
                return ((bool)(this["SoilDrainageSuitable"]));
            }
            set
            {
                this["SoilDrainageSuitable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-")]
        public string DllToDownload
        {
            get
            {
                return ((string)(this["DllToDownload"]));
            }
            set
            {
                this["DllToDownload"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserSurname
        {
            get
            {
                return ((string)(this["UserSurname"]));
            }
            set
            {
                this["UserSurname"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.10/norrivex/4.0/Moduli/")]
        public string UrlDownload
        {
            get
            {
                return ((string)(this["UrlDownload"]));
            }
            set
            {
                this["UrlDownload"] = value;
            }
        }
    }
}
