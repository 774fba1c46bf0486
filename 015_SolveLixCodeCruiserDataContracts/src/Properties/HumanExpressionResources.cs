/*
 * Supplies the words used when filters are shown as readable text, read from the embedded
 * HumanExpressionResources resources. The ResourceManager is created on first use, and each
 * property looks up the key equal to its own name in the current UI culture.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Properties {
    /// <summary>
    ///   Words of filters shown as readable text (HumanLanguageExpressionContext), from
    ///   HumanExpressionResources.resx.
    /// </summary>
    internal static class HumanExpressionResources {
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// The base name must match the embedded resource's full name, or every lookup fails.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("SolveLix.CodeCruiser.Data.Contracts.Properties.HumanExpressionResources", typeof(HumanExpressionResources).Assembly);

        /// <summary>
        /// nameof keeps the key equal to the property name; GetString returns null when the key is
        /// missing.
        /// </summary>
        internal static string True => ResourceManager.GetString(nameof(True));

        internal static string False => ResourceManager.GetString(nameof(False));

        internal static string Null => ResourceManager.GetString(nameof(Null));

        internal static string And => ResourceManager.GetString(nameof(And));

        internal static string Or => ResourceManager.GetString(nameof(Or));

        internal static string CaseSensitiveSign => ResourceManager.GetString(nameof(CaseSensitiveSign));

        internal static string CaseInsensitiveSign => ResourceManager.GetString(nameof(CaseInsensitiveSign));
    }
}
