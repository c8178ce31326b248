/*
 * Shared helpers for the tests: a fresh project through a new main window, unique temp files,
 * generated images, pixel comparison and reflection access to private fields. Tests run one at a
 * time because MainForm.Project and the thread's UI culture are shared between them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TVClockDesigner.Tests
{
	/// <summary>
	/// The program's main window, made anew so that MainForm.Project is a fresh project, and
	/// helpers for files the tests make.
	/// </summary>
	internal static class TestApp
	{
		public static Project NewProject()
		{
			// Building the window replaces MainForm.Project; the form itself is not kept.
			new MainForm(null);
			return MainForm.Project;
		}

		public static string TempFile(string extension)
		{
			string folder = Path.Combine(Path.GetTempPath(), "TVClockDesignerTests");
			Directory.CreateDirectory(folder);
			// A new GUID per call keeps file names unique; CreateDirectory does nothing if the
			// folder already exists.
			return Path.Combine(folder, Guid.NewGuid().ToString("N") + extension);
		}

		/// <summary>
		/// A PNG whose pixels all differ, some of them translucent.
		/// </summary>
		public static string ImageFile(int width, int height, int seed = 0)
		{
			string fileName = TempFile(".png");
			using (Bitmap image = new Bitmap(width, height))
			{
				// Every third column is half transparent, and the seed shifts red and blue so that
				// images made with different seeds differ.
				for (int y = 0; y < height; y++)
					for (int x = 0; x < width; x++)
						image.SetPixel(x, y, Color.FromArgb(x % 3 == 0 ? 128 : 255, (x * 7 + seed) % 256, (y * 13) % 256, (x + y + seed) % 256));
				image.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
			}
			return fileName;
		}

		public static Bitmap Solid(int width, int height, Color color)
		{
			Bitmap image = new Bitmap(width, height);
			using (Graphics graphics = Graphics.FromImage(image))
				graphics.Clear(color);
			return image;
		}

		public static void AssertSamePixels(Bitmap expected, Bitmap actual)
		{
			// Sizes are checked first so the pixel loops stay within both images.
			Assert.Equal(expected.Size, actual.Size);
			for (int y = 0; y < expected.Height; y++)
				for (int x = 0; x < expected.Width; x++)
					Assert.Equal(expected.GetPixel(x, y).ToArgb(), actual.GetPixel(x, y).ToArgb());
		}

		public static T Field<T>(object target, string name)
		{
			// If no field has this name, GetField returns null and the call throws.
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}
	}
}
