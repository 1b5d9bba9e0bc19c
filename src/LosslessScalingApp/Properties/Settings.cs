namespace LosslessScaling.Properties {
    
    internal sealed partial class Settings {
        
        /// <summary>
        /// Mono's settings provider writes a setting that was never read as an empty value, or
        /// fails on it, so every setting is read before saving and written as it stands.
        /// </summary>
        public override void Save() {
            foreach (global::System.Configuration.SettingsProperty property in this.Properties) {
                object value = this[property.Name];
            }
            base.Save();
        }
    }
}
