/*
 * Image helpers built on System.Drawing: converting to and from PNG bytes, rotating about a point,
 * cropping to a rectangle or an ellipse, and reducing to one bit per pixel. Rotate, Cut and
 * CutCircle each create a new bitmap with the source's resolution, draw into it through a Graphics
 * object and dispose that object before returning, leaving the source image untouched.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace ObvoRa.DataModel.Extensions
{
	public static class ImageExtensions
	{
		public static byte[] ToByteArray(this Image image)
		{
			using (var memoryStream = new MemoryStream())
			{
				// PNG is lossless, so the pixels survive a round trip through FromByteArray.
				image.Save(memoryStream, ImageFormat.Png);
				return memoryStream.ToArray();
			}
		}
		public static Image FromByteArray(this byte[] array)
		{
			// The image reads from this stream for its whole lifetime, so it stays open.
			var memoryStream = new MemoryStream(array);
			{
				return Image.FromStream(memoryStream);
			}
		}
		public static Bitmap Rotate(this Image imageToRotate, float angleToRotate, int centerX, int centerY)
		{
			// The output keeps the source size, so parts rotated outside that frame are clipped
			// and uncovered areas stay transparent.
			Bitmap bitmap = new Bitmap(imageToRotate.Width, imageToRotate.Height);
			bitmap.SetResolution(imageToRotate.HorizontalResolution, imageToRotate.VerticalResolution);

			var graphics = Graphics.FromImage(bitmap);

			graphics.PageUnit = GraphicsUnit.Pixel;

			// Translating, rotating and translating back turns the drawing about (centerX,
			// centerY) instead of the origin; for example, 90 degrees about (50, 50) maps the
			// point (100, 50) to (50, 100).
			graphics.TranslateTransform(centerX, centerY);
			graphics.RotateTransform(angleToRotate);
			graphics.TranslateTransform(-centerX, -centerY);

			graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
			graphics.DrawImage(imageToRotate, new Point(0, 0));
			graphics.Dispose();

			return bitmap;
		}
		public static Bitmap Cut(this Image imageToCut, Rectangle sourceRect, int borderSize = 0)
		{
			Bitmap bitmap = new Bitmap(sourceRect.Width, sourceRect.Height);
			bitmap.SetResolution(imageToCut.HorizontalResolution, imageToCut.VerticalResolution);
			var graphics = Graphics.FromImage(bitmap);
			graphics.Clear(Color.White);
			// The source area is scaled into the output, inset by borderSize on every side, over a
			// white background; for example, a 100x50 rectangle with borderSize 5 is drawn into
			// (5, 5, 90, 40), leaving a 5-pixel white frame.
			graphics.DrawImage(imageToCut, new Rectangle(borderSize, borderSize, sourceRect.Width - 2 * borderSize, sourceRect.Height - 2 * borderSize), sourceRect, GraphicsUnit.Pixel);
			graphics.Dispose();

			return bitmap;
		}
		public static Bitmap CutCircle(this Image imageToCut, Rectangle sourceRect)
		{
			Bitmap bitmap = new Bitmap(sourceRect.Width, sourceRect.Height);
			bitmap.SetResolution(imageToCut.HorizontalResolution, imageToCut.VerticalResolution);
			var graphics = Graphics.FromImage(bitmap);

			graphics.Clear(Color.White);
			GraphicsPath p = new GraphicsPath();
			p.AddEllipse(0, 0, sourceRect.Width, sourceRect.Height);


			// Clipping to the ellipse inscribed in the output keeps only pixels inside it; the
			// corners stay white from the Clear call.
			graphics.SetClip(p);
			graphics.DrawImage(imageToCut, new Rectangle(0, 0, sourceRect.Width, sourceRect.Height), sourceRect, GraphicsUnit.Pixel);
			graphics.Dispose();

			return bitmap;
		}
		public static Image ConvertToBlackAndWhite(this Image sourceImage)
		{
			// Images that are not Bitmap instances, such as metafiles, are returned unconverted.
			var bitmap = sourceImage as Bitmap;
			if (bitmap == null)
			{
				return sourceImage;
			}

			var clone = bitmap.Clone(
				new Rectangle(0, 0, sourceImage.Width, sourceImage.Height),
				PixelFormat.Format1bppIndexed);

			return clone;
		}
	}
}
