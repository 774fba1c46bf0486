/*
 * Gathers the registered image groups and, on Load, hands them to the image-name converter. Load
 * must run before any conversion.
 */
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.Windows.Contracts.Images
{
    public interface IImageLoader
    {
        void Load();
    }

    public sealed class ImageLoader : IImageLoader
    {
        public IImageGroup[] ImageGroups { get; }

        public ImageLoader(IEnumerable<IImageGroup> imageGroups)
        {
            ImageGroups = imageGroups.ToArray();
        }

        public void Load()
        {
            // Keys are lowercased names, so two groups whose names differ only by case make
            // ToDictionary throw.
            ImageNameToBitmapImageConverter.Initialize(ImageGroups.ToDictionary(g => g.Name.ToLower()));
        }
    }
}
