namespace SolveLix.CodeCruiser.Windows.v2.Properties {

    /// <summary>Strings of Resources.resx (dialog command and menu item texts, filter defaults).</summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                return resourceMan ??= new global::System.Resources.ResourceManager("SolveLix.CodeCruiser.Windows.v2.Properties.Resources", typeof(Resources).Assembly);
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string DataFilterDropDownDefaultContent {
            get {
                return ResourceManager.GetString("DataFilterDropDownDefaultContent", Culture);
            }
        }
    }
}
