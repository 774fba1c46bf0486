using System;
using SolveLix.Common.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Resources
{
    /// <summary>
    /// An image key with a display name; a resource or function name is read anew on each access,
    /// so it follows the UI culture.
    /// </summary>
    public class NamedImage
    {
        private readonly Func<string> _displayName;

        public NamedImage(string image, StringResource displayName)
            : this(image, displayName.GetLocalization)
        {
        }

        public NamedImage(string image, string displayName)
            : this(image, () => displayName)
        {
        }

        public NamedImage(string image, Func<string> displayName)
        {
            Image = image;
            _displayName = displayName;
        }

        public string Image { get; }

        public string DisplayName => _displayName();

        public override string ToString() => DisplayName;
    }
}
