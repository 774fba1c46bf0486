using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace SolveLix.Common.Resources
{
    /// <summary>
    /// Names one string of a generated resources class, read in the current UI culture on each
    /// call, so a language switch shows at the next read.
    /// </summary>
    public sealed class StringResource
    {
        public StringResource(Type resourceType, string name)
        {
            ResourceType = resourceType ?? throw new ArgumentNullException(nameof(resourceType));
            Name = name;
        }

        public Type ResourceType { get; }

        public string Name { get; }

        /// <summary>
        /// The text from the class's ResourceManager, or from a static property of that name;
        /// the name itself when neither has it.
        /// </summary>
        public string GetLocalization()
        {
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            if (ResourceType.GetProperty("ResourceManager", flags)?.GetValue(null) is ResourceManager manager)
            {
                var text = manager.GetString(Name, CultureInfo.CurrentUICulture);
                if (text != null) return text;
            }
            return ResourceType.GetProperty(Name, flags)?.GetValue(null) as string ?? Name;
        }

        public override string ToString() => GetLocalization();
    }
}
