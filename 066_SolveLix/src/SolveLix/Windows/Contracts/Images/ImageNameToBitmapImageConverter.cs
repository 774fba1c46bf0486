/*
 * Turns a binding value such as group|image into a frozen image, using the group table set by
 * Initialize. Each converter instance caches its results by the full text of that value.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace SolveLix.Windows.Contracts.Images
{
    [ValueConversion(typeof(string), typeof(ImageSource))]
    public class ImageNameToBitmapImageConverter : IValueConverter
    {
        /// <summary>
        /// Cache per converter instance, keyed by the raw value, so a|x and A|x are decoded
        /// separately. Null results are cached too and stay null for this instance.
        /// </summary>
        private readonly ConcurrentDictionary<string, ImageSource> _dict = new ConcurrentDictionary<string, ImageSource>();

        private static Dictionary<string, IImageGroup> _imageGroups;

        private static ImageSource GetImage(string imageName)
        {
            // A name with two bars, such as a|b|c, splits into three parts and reaches the
            // throwing default case.
            string[] elements = imageName.Split('|');
            string imageGroupName;
            switch (elements.Length)
            {
                case 1:
                    // A name with no bar only finds a group registered under the empty name.
                    imageGroupName = string.Empty;
                    imageName = imageName.Trim();
                    break;

                case 2:
                    imageGroupName = elements[0].Trim().ToLower();
                    imageName = elements[1].Trim();
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(imageName), $"Incorrect {nameof(imageName)} format. Need <group>|<image>");
            }

            // Initialize must have run first, since _imageGroups starts out null. An unknown group
            // gives no image rather than an error.
            if (!_imageGroups.TryGetValue(imageGroupName, out var imageGroup))
                return null;

            return imageGroup.GetImage(imageName);
        }

        
        public static void Initialize(Dictionary<string, IImageGroup> uriGroups)
        {
            // Static, so every converter instance shares this single table, and a later call
            // replaces it for all of them.
            _imageGroups = uriGroups;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string imageName = GetImageName(value);
            // Empty, null or non-string values give null without touching the cache.
            return !string.IsNullOrEmpty(imageName) ? _dict.GetOrAdd(imageName, GetImage) : null;
        }

        protected virtual string GetImageName(object value)
        {
            return value as string;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
