/*
 * Adapts a ComponentInfo record into an IProductComponent. It matches the record's id to a
 * ProductComponentType, copies the name, changelog and details, wraps the version data, and
 * decodes an optional base64 image into a bitmap.
 */
using SolveLix.Services.Contracts;
using SolveLix.Versions.Contracts;
using System;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SolveLix.CodeCruiser.Services.Update
{
    internal class ProductComponent : IProductComponent
    {
        public ProductComponentType Type { get; }

        public string Name { get; }

        public IProductComponentVersion Version { get; }

        public Uri Changelog { get; }

        public ImageSource Image { get; }

        public string Details { get; }

        public ProductComponent(ComponentInfo component)
        {
            // First throws InvalidOperationException when no enum value's Id matches, so an
            // unknown component id makes construction fail.
            Type = typeof(ProductComponentType).GetEnumValues().OfType<ProductComponentType>()
                .First(type => type.Id() == component.Id);
            Name = component.ComponentName;
            Version = new ProductComponentVersion(component);
            Changelog = component.Changelog;
            Image = GetImaage(component.Image);
            Details = component.Details;
        }

        private static ImageSource GetImaage(string imageBase64)
        {
            // Null means no image, while a string that isn't valid base64 makes
            // Convert.FromBase64String throw.
            if (imageBase64 == null)
            {
                return null;
            }
            BitmapImage bitmap = new BitmapImage();

            using (var ms = new MemoryStream(Convert.FromBase64String(imageBase64)))
            {
                bitmap.BeginInit();
                // OnLoad reads the whole image during EndInit, which is what allows the memory
                // stream to be disposed immediately afterwards.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = ms;
                bitmap.EndInit();
                return bitmap;
            }
        }
    }
}
