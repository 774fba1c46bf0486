using System;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace SolveLix.Windows.Contracts.Images
{
    /// <summary>
    /// Marked for singleton registration, so every image group is resolved once and shared.
    /// </summary>
    [VelveLia.Extensions.DependencyInjection.ResolveDependency(VelveLia.Extensions.DependencyInjection.ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IImageGroup
    {
        string Name { get; }

        ImageSource GetImage(string imageName);
    }

    public abstract class ImageGroup : IImageGroup
    {
        public string Name { get; private set; }
        protected virtual BitmapCacheOption CacheOption { get; private set; }
        protected abstract Uri UriGetUri(string imageName);

        protected ImageGroup(string name, BitmapCacheOption cacheOption = BitmapCacheOption.OnLoad)
        {
            Name = name;
            CacheOption = cacheOption;
        }

        /// <summary>
        /// Each call decodes a new bitmap; callers that need reuse cache the result, as the
        /// converter does. A null URI gives no image (null), since a bitmap needs a source.
        /// </summary>
        public ImageSource GetImage(string imageName)
        {
            Uri uri = UriGetUri(imageName);
            if (uri == null)
                return null;
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.UriSource = uri;
            image.CacheOption = CacheOption;
            image.EndInit();
            // Frozen so the image can be used from threads other than the one that created it.
            image.Freeze();
            return image;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
