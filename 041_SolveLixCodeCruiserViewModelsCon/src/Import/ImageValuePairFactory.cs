/*
 * Builds ImageValuePair values whose display names come from resource type TRes.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Common.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
   public sealed class ImageValuePairFactory<T, TRes>
   {
      private readonly Func<string, string> _getImage;

      public ImageValuePairFactory(Func<string, string> getImage)
      {
         // A null mapper becomes identity, so image names are kept unchanged.
         _getImage = getImage ?? (image => image);
      }

      public ImageValuePair<T> Create(T value, string image, string resName)
      {
         // resName is a resource key on TRes; the image name is passed through the mapper first.
         return new ImageValuePair<T>(value, _getImage(image), new StringResource(typeof(TRes), resName));
      }
   }
}
