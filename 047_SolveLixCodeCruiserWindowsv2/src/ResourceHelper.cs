/*
 * Builds an absolute pack URI under this assembly's Resources folder; a null or empty name gives
 * null.
 */
using System;

namespace SolveLix.CodeCruiser.Windows.v2
{
    public static class ResourceHelper
    {
        public static Uri GetIconUri(string filePartName)
        {
            if (!String.IsNullOrEmpty(filePartName))
            {
                return new Uri($"pack://application:,,,/SolveLix.CodeCruiser.Windows.v2;component/Resources/{filePartName}", UriKind.Absolute);
            }

            return null;
        }
    }
}
