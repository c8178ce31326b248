/*
 * Moves pixels between image files and 32bpp ARGB bitmaps through the import and export objects
 * from TVClockDesigner.External, and packs such pixels into a byte-oriented run-length code. Every
 * path locks the whole bitmap as Format32bppArgb, so the raw buffer is always four bytes per pixel
 * and every byte count is simply 4 * width * height. encodeWithRLE(Bitmap) copies the pixels out
 * and passes them to the byte-array encoder. decodeWithRLE checks each packet against both buffers
 * before copying, then fills a new bitmap with the result.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using TVClockDesigner.External;

namespace TVClockDesigner
{
	/// <summary>
	/// Image import and export through the outside filter components, and the RLE coding of 32bpp
	/// ARGB pixels used in the project file.
	/// </summary>
	internal static class ImageUtils
	{
		public static string ImportFilter
		{
			// Each read creates a new query object; nothing is cached between calls.
			get { return ((IDDImageImportQuery)ImageImportQuery.Create()).GetImportFilterString(); }
		}

		public static string ExportFilter
		{
			get { return ((IDDImageExportQuery)ImageExportQuery.Create()).GetExportFilterString(); }
		}

		/// <summary>
		/// A width and height of 0 take an image of any size; otherwise the image must have that
		/// size.
		/// </summary>
		public static Bitmap loadImage(string fileName, int width, int height)
		{
			IDDImageImport import = ((IDDImageImportQuery)ImageImportQuery.Create()).GetImportObject(fileName, 0);
			int imageWidth, imageHeight;
			import.GetDimensions(out imageWidth, out imageHeight);
			// The size check applies only when a requested dimension is non-zero: (0, 0) accepts
			// any image, while (64, 0) demands a height of exactly 0 and so rejects every image
			// with rows.
			if ((width != 0 || height != 0) && (width != imageWidth || height != imageHeight))
				throw new ExceptionForUser(Resources.Messages.InvalidImageSize);
			Bitmap image = new Bitmap(imageWidth, imageHeight, PixelFormat.Format32bppArgb);
			BitmapData data = image.LockBits(new Rectangle(0, 0, imageWidth, imageHeight), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			try
			{
				import.Import(data.Scan0, 4 * imageWidth * imageHeight);
			}
			finally
			{
				// Unlocking in finally releases the lock even when Import throws.
				image.UnlockBits(data);
			}
			return image;
		}

		/// <summary>
		/// filterIndex is the 1-based index into ExportFilter.
		/// </summary>
		public static void saveImage(string fileName, Bitmap image, int filterIndex)
		{
			IDDImageExport export = ((IDDImageExportQuery)ImageExportQuery.Create()).GetExportObject(fileName, filterIndex, IntPtr.Zero);
			// Locking as Format32bppArgb converts any other pixel format, so the exporter always
			// receives four bytes per pixel.
			BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			try
			{
				export.Export(fileName, image.Width, image.Height, data.Scan0);
			}
			finally
			{
				image.UnlockBits(data);
			}
		}

		/// <summary>
		/// Rotates clockwise around the image's centre; the result keeps the image's size.
		/// </summary>
		public static Bitmap rotateImage(Bitmap image, int angleDegrees)
		{
			Bitmap rotated = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
			using (Graphics graphics = Graphics.FromImage(rotated))
			{
				graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				// Moving the origin to the centre, rotating and moving it back turns a 100x60
				// image about (50, 30); corners that swing off the fixed-size canvas are clipped,
				// and uncovered areas stay transparent.
				graphics.TranslateTransform(image.Width / 2f, image.Height / 2f);
				graphics.RotateTransform(angleDegrees);
				graphics.TranslateTransform(-image.Width / 2f, -image.Height / 2f);
				graphics.DrawImage(image, 0, 0, image.Width, image.Height);
			}
			return rotated;
		}

		public static void DrawImage(Graphics graphics, int x, int y, Bitmap image)
		{
			// Passing the size explicitly draws one bitmap pixel per device pixel, whatever
			// resolution the bitmap records.
			graphics.DrawImage(image, x, y, image.Width, image.Height);
		}

		/// <summary>
		/// Packets of pixels: a count byte n, then either one pixel repeated (n &amp; 0x7F) + 1
		/// times when the high bit is set, or n + 1 literal pixels.
		/// </summary>
		public static void encodeWithRLE(byte[] argbPixels, BinaryWriter writer)
		{
			// Bytes beyond the last multiple of four are never written.
			int cPixels = argbPixels.Length / 4;
			int i = 0;
			while (i < cPixels)
			{
				int run = 1;
				// A run stops at 128 pixels because the count byte holds run - 1 in seven bits.
				while (i + run < cPixels && run < 128 && samePixel(argbPixels, i, i + run))
					run++;
				if (run > 1)
				{
					// Three equal pixels give the count byte 0x82, followed by the pixel once.
					writer.Write((byte)(0x80 | (run - 1)));
					writer.Write(argbPixels, 4 * i, 4);
					i += run;
					continue;
				}
				int literal = 1;
				// A literal packet stops before two equal neighbours, which leaves them for a run:
				// A B C C gives 0x01 A B, then 0x81 C.
				while (i + literal < cPixels && literal < 128 &&
					!(i + literal + 1 < cPixels && samePixel(argbPixels, i + literal, i + literal + 1)))
					literal++;
				writer.Write((byte)(literal - 1));
				writer.Write(argbPixels, 4 * i, 4 * literal);
				i += literal;
			}
		}

		public static void encodeWithRLE(Bitmap image, BinaryWriter writer)
		{
			byte[] pixels = new byte[4 * image.Width * image.Height];
			BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			try
			{
				Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
			}
			finally
			{
				image.UnlockBits(data);
			}
			encodeWithRLE(pixels, writer);
		}

		public static Bitmap decodeWithRLE(byte[] encoded, int width, int height)
		{
			byte[] pixels = new byte[4 * width * height];
			int pos = 0;
			int outPos = 0;
			// Decoding stops once exactly width * height pixels are filled, and any remaining
			// input bytes are ignored.
			while (outPos < pixels.Length)
			{
				if (pos >= encoded.Length)
					throw new InvalidDataException("The image data is too short.");
				// The low seven bits hold count - 1 and the high bit marks a repeat: 0x82 means
				// three copies of the next four bytes, and 0x02 means three literal pixels.
				int count = (encoded[pos] & 0x7F) + 1;
				bool repeat = (encoded[pos++] & 0x80) != 0;
				// Both bounds are checked before any copying, so damaged input fails with
				// InvalidDataException rather than overrunning either array.
				if (outPos + 4 * count > pixels.Length || pos + (repeat ? 4 : 4 * count) > encoded.Length)
					throw new InvalidDataException("The image data is damaged.");
				for (int i = 0; i < count; i++)
					Array.Copy(encoded, repeat ? pos : pos + 4 * i, pixels, outPos + 4 * i, 4);
				pos += repeat ? 4 : 4 * count;
				outPos += 4 * count;
			}
			Bitmap image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			BitmapData data = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			try
			{
				Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
			}
			finally
			{
				image.UnlockBits(data);
			}
			return image;
		}

		private static bool samePixel(byte[] pixels, int a, int b)
		{
			// Compares both pixels as one Int32 each; byte order does not matter, because both
			// sides are read the same way.
			return BitConverter.ToInt32(pixels, 4 * a) == BitConverter.ToInt32(pixels, 4 * b);
		}
	}
}
