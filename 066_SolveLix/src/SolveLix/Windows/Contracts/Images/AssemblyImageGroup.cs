/*
 * Builds pack URIs for images compiled as resources into a given assembly, and supplies them to
 * the base class's bitmap loading through the UriGetUri override.
 */
using SolveLix.ViewModels;

using System;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace SolveLix.Windows.Contracts.Images
{
    public abstract class AssemblyImageGroup : ImageGroup
    {
        public string BaseUri { get; set; }

        protected AssemblyImageGroup(ImageGroupName imageGroup, Assembly imagesAssembly, string filePartFormat, BitmapCacheOption cacheOption = BitmapCacheOption.OnLoad) 
            : this(imageGroup.Name, imagesAssembly, filePartFormat, cacheOption)
        {
        }

        protected AssemblyImageGroup(string name, Assembly imagesAssembly, string filePartFormat, BitmapCacheOption cacheOption = BitmapCacheOption.OnLoad) 
            : base(name, cacheOption)
        {
            BaseUri = "pack://application:,,,/" + imagesAssembly.GetName().Name + ";component/" + filePartFormat;
        }

        /// <summary>
        /// Returns null for an empty name, so GetImage then returns no image.
        /// </summary>
        protected override Uri UriGetUri(string imageName)
        {
            return string.IsNullOrEmpty(imageName) ? null : new Uri(string.Format(BaseUri, imageName), UriKind.Absolute);
        }
    }
}
