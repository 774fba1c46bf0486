using System.Collections.Generic;
using System.IO;
using System.Linq;
using SolveLix.CodeCruiser.Export.Data.Contracts.Images;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SolveLix.CodeCruiser.Export.Data.Images
{
    /// <summary>
    /// Service for image creation
    /// </summary>
    public class DefaultImageCreator : IDefaultImageCreator
    {
        /// <summary>
        /// Method for creation of a SPLASH screen (image shown when program starts)
        /// </summary>
        /// <param name="applicationName">Application name</param>
        /// <param name="description">Description of SPLASH screen</param>
        /// <param name="color">RGB color</param>
        /// <returns> SPLASH screen as byte array </returns>
        public byte[] CreateDefaultSplashByteArray(string applicationName, string description, byte[] color)
        {
            // The array must hold at least three bytes, read as red, green, blue; alpha is always
            // fully opaque and any fourth byte is ignored.
            return CreateDefaultSplashByteArray(applicationName, description, Color.FromArgb(255, color[0], color[1], color[2]));

        }

        /// <summary>
        /// Creation of a SPLASH screen (image shown when program starts)
        /// </summary>
        /// <param name="caption">Application name</param>
        /// <param name="desc">Description of SPLASH screen</param>
        /// <param name="color">RGBA color</param>
        /// <returns> SPLASH screen as byte array </returns>
        public byte[] CreateDefaultSplashByteArray(string caption, string desc, Color color)
        {
            using (Image image = CreateDefaultSplash(caption,desc,color))
            {
                return ToByteArray(image);
            }
        }

        /// <summary>
        /// Creation of a SPLASH screen (image shown when program starts)
        /// </summary>
        /// <param name="caption">Application name</param>
        /// <param name="desc">Description of SPLASH screen</param>
        /// <param name="color">RGBA color</param>
        /// <returns> SPLASH screen image </returns>
        public Image CreateDefaultSplash(string caption, string desc, Color color)
        {
            Bitmap bmp = new Bitmap(500, 375);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The gradient runs corner to corner, from the given colour at the top left to
                // white at the bottom right of the 500 by 375 canvas.
                LinearGradientBrush gradientBrush = new LinearGradientBrush(new Point(0, 0), new Point(bmp.Width, bmp.Height), color, Color.White);
                g.FillRectangle(gradientBrush, 0, 0, bmp.Width, bmp.Height);
                SolidBrush brush = new SolidBrush(color);

                FontFamily fontFamily = new FontFamily("Calibri");
                // The caption starts at x = 30, so it is shrunk from 30 points until it measures
                // narrower than 470 pixels.
                Font font = GetFont(caption, fontFamily, 30, System.Drawing.FontStyle.Bold, g, bmp.Width - 30);

                // Measured with the shrunk font so the description starts just below the caption,
                // at caption height plus 30.
                SizeF size = g.MeasureString(caption, font);

                // Sized by measuring the caption rather than the description, so a long
                // description can still run past the right edge.
                Font font2 = GetFont(caption, fontFamily, 12, System.Drawing.FontStyle.Bold, g, bmp.Width - 40);

                g.DrawString(caption, font, brush, 30f, 30f);
                g.DrawString(desc, font2, brush, 50, size.Height + 30);

                // The bitmap outlives the Graphics block; only the drawing surface is disposed
                // here.
                return bmp;
            }
        }

        /// <summary>
        /// Method for _default_ image creation for a data object
        /// </summary>
        /// <param name="dataObject">DataObject</param>
        public IEnumerable<ImagePngResourceFile> CreateEmptyImages(IDataObject dataObject)
        {
            var results = new List<ImagePngResourceFile>();

            // Only the first three bytes are used, so the icon background is fully opaque.
            var background = Color.FromArgb(dataObject.DefaultImageColor[0], dataObject.DefaultImageColor[1], dataObject.DefaultImageColor[2]);
            // An empty display name gives "N/A" instead of one letter.
            var iconText = GetStringForIcon(dataObject.DisplayName);

            // Four icons are produced in the fixed order 16, 24, 32, 48, all sharing the same text
            // and background.
            results.Add(CreateEntityDefaultImageByteArray(ImageFormat.Image16, dataObject.CodeName, iconText, background));
            results.Add(CreateEntityDefaultImageByteArray(ImageFormat.Image24, dataObject.CodeName, iconText, background));
            results.Add(CreateEntityDefaultImageByteArray(ImageFormat.Image32, dataObject.CodeName, iconText, background));
            results.Add(CreateEntityDefaultImageByteArray(ImageFormat.Image48, dataObject.CodeName, iconText, background));

            return results;
        }

        private static byte[] CreateEntityDefaultImageByteArray(string str, Color background, int imageSide)
        {
            using (Image image = CreateEntityDefaultIcon(str, background, imageSide))
            {
                return ToByteArray(image);
            }
        }

        private static ImagePngResourceFile CreateEntityDefaultImageByteArray(ImageFormat imageFormat, string name, string iconText, Color background)
        {
            // The enum value is taken as the side length in pixels, so each ImageFormat member
            // must equal its size.
            var imageSide = (int)imageFormat;

            // The resource name is the code name followed by the size, for example "Customer" and
            // 16 give "Customer16".
            return new ImagePngResourceFile(name + imageSide)
            {
                ImageFormat = imageFormat,
                Image = CreateEntityDefaultImageByteArray(iconText, background, imageSide),
            };
        }

        private static string GetStringForIcon(string text)
        {
            // Only the first UTF-16 char is taken, so a surrogate pair is split into half a
            // character.
            return text.Length > 0 ? text[0].ToString() : "N/A";
        }

        /// <summary>
        /// Method for _default_ icon creation for a data object
        /// </summary>
        /// <param name="str">First letter of display name</param>
        /// <param name="background">Backgound</param>
        /// <param name="imageSide">Side length of the square image</param>
        /// <returns>Return default icon</returns>
        private static Image CreateEntityDefaultIcon(string str, Color background, int imageSide)
        {
            Bitmap bmp = new Bitmap(imageSide, imageSide);
            using (Graphics g = Graphics.FromImage(bmp))
            using (SolidBrush black = new SolidBrush(Color.Black))
            using (SolidBrush tomato = new SolidBrush(background))
            using (FontFamily fontFamily = new FontFamily("Calibri"))
            // Starts at 20 points and shrinks until the text is narrower than the side minus one,
            // for example under 15 pixels for a 16 pixel icon.
            using (Font font = GetFont(str, fontFamily, 20, System.Drawing.FontStyle.Bold, g, imageSide - 1))
            {
                SizeF textSize = g.MeasureString(str, font);

                // The fill covers side minus one in each direction, so the last row and column stay
                // transparent.
                g.FillRectangle(tomato, 0, 0, imageSide - 1, imageSide - 1);
                // Centred horizontally by measured width and vertically by font line height, then
                // raised one pixel.
                g.DrawString(str, font, black, (imageSide - textSize.Width) / 2, (imageSide - font.Height) / 2 - 1);
            }

            return bmp;
        }

        /// <summary>
        /// Method helps to find font
        /// </summary>
        /// <param name="str">Text to display</param>
        /// <param name="fontFamily">Font family</param>
        /// <param name="fontSize">Font size</param>
        /// <param name="fontStyle">Font style</param>
        /// <param name="g">instance of System.Drawing.Graphics</param>
        /// <param name="maxWidth">maximum width</param>
        /// <returns>Returns font that fits </returns>
        private static Font GetFont(string str, FontFamily fontFamily, float fontSize, System.Drawing.FontStyle fontStyle, Graphics g, int maxWidth)
        {
            Font font = new Font(fontFamily, fontSize, fontStyle);

            // Shrinks in half-point steps; the measured width is strictly below maxWidth on
            // return. The size is never checked against zero, so text that never fits drives it to
            // zero or below.
            while (g.MeasureString(str, font).Width >= maxWidth)
            {
                fontSize = fontSize - 0.5f;
                font = new Font(fontFamily, fontSize, fontStyle);
            }

            return font;
        }

        private static byte[] ToByteArray(Image image)
        {
            using (var stream = new MemoryStream())
            {
                // PNG keeps the transparent pixels the icons leave unfilled.
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

                return stream.ToArray();
            }
        }
    }
}
