/*
 * Exposes one application-scoped web service URL setting, stored under the key
 * garnoRen_cyriNix_brireNix, through a single shared instance, so all readers see the same values.
 */
namespace garnoRen.Properties {
    
    
    /// <summary>
    /// Application settings of garnoRen. The program's app.config may override the defaults under
    /// applicationSettings/garnoRen.Properties.Settings.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the one instance so that access from several threads is serialized;
        /// callers reach it only through Default.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Application scope makes the value read-only at run time, and the property has no setter.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731/cyriNix.asmx")]
        public string garnoRen_cyriNix_brireNix {
            get {
                // The indexer key must match the property's name exactly, or the lookup fails at
                // run time.
                return ((string)(this["garnoRen_cyriNix_brireNix"]));
            }
        }
    }
}
