/*
 * Describes one entry of a properties panel: an icon, a bottom glyph icon, a localized name,
 * lazily produced content and a read-only flag that notifies bindings. The name and content are
 * computed again on every read instead of being stored.
 */
using SolveLix.Common.Resources;
using System;

namespace SolveLix.ViewModels
{
    public sealed class PropertiesDecorator : NotifyObject, IPropertiesDecorator
    {
        /// <summary>
        /// Wraps the fixed object in a lambda so both constructors share one delegate-based path;
        /// Content then always returns this same instance.
        /// </summary>
        public PropertiesDecorator(StringResource nameResource, string iconName, string bottomGlyphIconName, object content)
            : this(nameResource, iconName, bottomGlyphIconName, () => content)
        {
        }

        public PropertiesDecorator(StringResource nameResource, string iconName, string bottomGlyphIconName, Func<object> content)
        {
            _nameResource = nameResource;
            IconName = iconName;
            _content = content;
            BottomGlyphIconName = bottomGlyphIconName;
        }

        public string IconName { get; private set; }

        public string BottomGlyphIconName { get; private set; }

        public string Name
        {
            get
            {
                // Looked up on every read, so the displayed name follows the current localization
                // of the resource.
                return _nameResource.GetLocalization();
            }
        }

        public object Content
        {
            get
            {
                // Invokes the delegate on each read; with the Func constructor, two reads can
                // return two different objects.
                return _content();
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                // No equality check: assigning the same value still raises PropertyChanged.
                _isReadOnly = value;
                OnPropertyChanged(nameof(IsReadOnly));
            }
        }

        private bool _isReadOnly;
        private readonly StringResource _nameResource;
        private readonly Func<object> _content;
    }
}
