/*
 * Decodes an image from a stream linked to a resource file and exposes its size, first frame and
 * thumbnail.
 */
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SolveLix.CodeCruiser.Data.Contracts.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Resources
{
   public sealed class ResLinkImagePreview
   {
      private readonly BitmapDecoder _decoder;

      public ResLinkImagePreview(ResFileLink link, Stream stream)
      {
         Link = link;
         // OnLoad makes the decoder read the image data during construction instead of on first
         // use.
         _decoder = BitmapDecoder.Create(stream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.OnLoad);
         // Size is taken once from the first frame.
         Height = FirstFrame.PixelHeight;
         Width = FirstFrame.PixelWidth;
      }

      public ResFileLink Link { get; }

      /// <summary>
      /// Shows only the file name from Link.File, without its directory.
      /// </summary>
      public string DisplayName => Path.GetFileName(Link.File);

      public int Height { get; private set; }

      public int Width { get; private set; }

      public BitmapFrame FirstFrame => _decoder.Frames[0];

      /// <summary>
      /// Null when the image format provides no thumbnail.
      /// </summary>
      public ImageSource Thumbnail => _decoder.Thumbnail;
   }
}
