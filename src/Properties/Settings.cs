namespace DocListUploader.Properties {
    
    
    // The default scan job folder "ScanJobs" lies under the program's folder.
    internal sealed partial class Settings {
        
        protected override void OnSettingsLoaded(object sender, global::System.Configuration.SettingsLoadedEventArgs e) {
            base.OnSettingsLoaded(sender, e);
            this["scan_xml_path"] = global::System.IO.Path.Combine(global::System.Windows.Forms.Application.StartupPath, this.scan_xml_path);
        }
        
        // Mono's Save writes a setting that was not read or set since loading as empty: set each to its own value first.
        protected override void OnSettingsSaving(object sender, global::System.ComponentModel.CancelEventArgs e) {
            foreach (global::System.Configuration.SettingsProperty p in this.Properties) {
                this[p.Name] = this[p.Name];
            }
            base.OnSettingsSaving(sender, e);
        }
    }
}
