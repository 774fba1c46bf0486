using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace SolveLix.ViewModels.TreeView.Attributes
{
    /// <summary>
    /// Describes how a view model type is offered in the "add new" menu: a header and a name suffix
    /// (both resource keys of ResourceType) and an icon file name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddNewAttribute : Attribute
    {
        public AddNewAttribute(Type resourceType, string header)
        {
            ResourceType = resourceType;
            Header = header;
        }

        public Type ResourceType { get; }

        public string Header { get; }

        public string NameSuffix { get; set; }

        public string IconFileName { get; set; }

        /// <summary>
        /// The text stored under key in ResourceType's resources for the current UI culture, or
        /// null when the key is empty or not found.
        /// </summary>
        public string GetLocalization(string key)
        {
            if (string.IsNullOrEmpty(key) || ResourceType == null)
            {
                return null;
            }

            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            if (ResourceType.GetProperty("ResourceManager", flags)?.GetValue(null) is ResourceManager manager)
            {
                return manager.GetString(key, CultureInfo.CurrentUICulture);
            }

            return ResourceType.GetProperty(key, flags)?.GetValue(null) as string;
        }
    }
}
