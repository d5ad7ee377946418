namespace CustomTools.Properties {
    /// <summary>
    ///   The library's resources (Properties/Resources.resx).
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("CustomTools.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap file_unknown_icon {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("file_unknown_icon");
            }
        }
    }
}
