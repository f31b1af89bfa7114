namespace DocListUploader.Properties {
    
    
    // The default scan job folder "ScanJobs" lies under the program's folder.
    internal sealed partial class Settings {
        
        protected override void OnSettingsLoaded(object sender, global::System.Configuration.SettingsLoadedEventArgs e) {
            base.OnSettingsLoaded(sender, e);
            this["scan_xml_path"] = global::System.IO.Path.Combine(global::System.Windows.Forms.Application.StartupPath, this.scan_xml_path);
        }
    }
}
