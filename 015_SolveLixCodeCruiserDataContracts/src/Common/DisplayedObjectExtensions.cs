/*
 * Maps a displayed object's DisplayName and Description to the values to serialize, and normalizes
 * a display name before it is set.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    public static class DisplayedObjectExtensions
    {
        /// <summary>
        /// Returns null for a blank name or one ordinally equal to the default, so only a name that
        /// differs from the default yields a value.
        /// </summary>
        public static string? GetDisplayNameSerializationValue<T>(this T obj) where T : IDisplayedObject
        {
            var val = obj.DisplayName;
            if (string.IsNullOrWhiteSpace(val) == false && !string.Equals(val, obj.GetDefaultDisplayName(), System.StringComparison.Ordinal))
            {
                return val;
            }
            return null;
        }

        public static string? GetDescriptionSerializationValue<T>(this T obj) where T : IDisplayedObject
        {
            var value = obj.Description;
            if (string.IsNullOrWhiteSpace(value) == false)
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// A null or blank new value is replaced by the default display name, which is the value
        /// GetDisplayNameSerializationValue turns back into null.
        /// </summary>
        public static string? HandleBeforeSetDisplayName<T>(this T obj, string? newValue) where T : IDisplayedObject
        {
            if (string.IsNullOrWhiteSpace(newValue))
            {
                return obj.GetDefaultDisplayName();
            }
            return newValue;
        }
    }
}
