using System;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates
{
    /// <summary>
    /// Ranks overlapping export template sources.
    /// </summary>
    public static class ExportTemplateSourcePriorities
    {
        /// <summary>
        /// Priority for transformation rule types, by namespace. Canonical <c>SolveLix.CodeCruiser.Export.Templates</c>
        /// rules get 0, legacy rule types under <c>*.Export.Data.Legacy</c> namespaces get 200.
        /// </summary>
        public static int ImplementingTypePriority(Type type)
        {
            // Null types rank last, at 999; lower numbers rank higher.
            if (type == null)
                return 999;

            var ns = type.Namespace ?? string.Empty;
            // Legacy namespaces are checked first, so they get 200 even when they also match a
            // SolveLix prefix.
            if (ns.AsSpan().Contains(".Export.Data.Legacy".AsSpan(), StringComparison.Ordinal))
                return 200;
            if (ns.StartsWith("SolveLix.CodeCruiser.Export.Templates", StringComparison.Ordinal))
                return 0;
            if (ns.StartsWith("SolveLix.CodeCruiser.Export.Database.", StringComparison.Ordinal))
                return 0;
            // Other export namespaces rank 50, between canonical rules and unrelated types at 100.
            if (ns.StartsWith("SolveLix.CodeCruiser.Export.", StringComparison.Ordinal))
                return 50;

            return 100;
        }

        /// <summary>
        /// Ranks <see cref="IPlatformController"/> implementations by their type.
        /// </summary>
        public static int PlatformControllerPriority(IPlatformController controller)
        {
            // A null controller gets 999.
            return ImplementingTypePriority(controller?.GetType());
        }
    }
}
