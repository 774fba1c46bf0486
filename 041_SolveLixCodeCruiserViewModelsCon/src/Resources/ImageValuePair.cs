/*
 * A NamedImage that also carries a typed value, for image-and-text pickers.
 */
using System;
using SolveLix.Common.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Resources
{
   public sealed class ImageValuePair<T> : NamedImage, IImageValuePair
   {
      /// <summary>
      /// The three constructors differ only in how the display name is supplied to NamedImage:
      /// resource, fixed string or delegate.
      /// </summary>
      public ImageValuePair(T value, string image, StringResource displayName)
         : base(image, displayName)
      {
         Value = value;
      }

      public ImageValuePair(T value, string image, string displayName)
         : base(image, displayName)
      {
         Value = value;
      }

      public ImageValuePair(T value, string image, Func<string> displayName)
         : base(image, displayName)
      {
         Value = value;
      }

      /// <summary>
      /// The non-generic interface returns Value as object, which boxes value types.
      /// </summary>
      object IImageValuePair.Value => Value;

      public T Value { get; }
   }
}
