/*
 * Chooses the small glyph drawn under a secured item's icon. The checks run in a fixed order: a
 * private item always shows the lock. Security reported as all NotApplicable or FromParent shows
 * nothing. Any Inherited entry shows inherited_security. A Global entry shows the shield only when
 * showShield is true.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Security;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security
{
    public static class SecurityBottomGlyphHelper
    {
        public static string? GetSecurityGlyph(ISecured secured, bool showShield = false)
        {
            if (secured.IsPrivate())
                return @"lock";

            // This check comes before the Inherited check, so security that is entirely
            // NotApplicable or FromParent never shows a glyph.
            if (secured.Security.All(PermissionFunctionalType.NotApplicable, PermissionFunctionalType.FromParent))
                return null;

            if (secured.Security.Any(PermissionFunctionalType.Inherited))
                return @"inherited_security";
                
            if (secured.Security.Any(PermissionFunctionalType.Global) && showShield)
                return @"shield";

            return null;
        }
    }
}
