namespace MovieRenamer.Tray.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("MovieRenamer.Tray.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap save => (global::System.Drawing.Bitmap)ResourceManager.GetObject("save");
        
        internal static global::System.Drawing.Bitmap start_25 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("start_25");
        
        internal static global::System.Drawing.Bitmap cancel25 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("cancel25");
        
        internal static global::System.Drawing.Bitmap reload25 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("reload25");
    }
}
