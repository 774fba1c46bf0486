namespace SolveLix.Common.Properties
{
    /// <summary>
    /// Display texts of SolveLix.Common; {0} is the type's display name.
    /// </summary>
    public static class Resources
    {
        public static string DataTypeNullableDisplayName => "{0} (nullable)";

        public static string DataTypeCollectionDisplayName => "{0} (list)";
    }
}
