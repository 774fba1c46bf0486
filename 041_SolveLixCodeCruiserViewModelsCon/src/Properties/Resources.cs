/*
 * Reads the import texts from the embedded Resources table through one ResourceManager created on
 * first use; each property looks up the key equal to its own name, under the current UI culture.
 */
namespace SolveLix.CodeCruiser.ViewModels.Contracts.Properties {
    /// <summary>
    ///   Texts of the import pages and relation types, from Resources.resx.
    /// </summary>
    internal sealed class Resources {
        /// <summary>
        /// Never instantiated; all members are static.
        /// </summary>
        private Resources() { }

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("SolveLix.CodeCruiser.ViewModels.Contracts.Properties.Resources", typeof(Resources).Assembly);

        internal static string Import_SelectObjects => ResourceManager.GetString(nameof(Import_SelectObjects));

        internal static string Import_UnselectAllObjects => ResourceManager.GetString(nameof(Import_UnselectAllObjects));
    }
}
