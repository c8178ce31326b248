/*
 * Covers image handling through loading, size checks, the run-length encoding round trip, saving
 * in a chosen format, building a turning hand from one image, natural file-name ordering, and live
 * drawing at a given time. Most tests start from TestApp.NewProject and fill components with
 * solid-colour bitmaps, so expected pixels can be compared by ARGB value.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace TVClockDesigner.Tests
{
	public class ImageTests
	{
		[Fact]
		public void LoadedImageComesBackPixelForPixelFromItsEncoding()
		{
			TestApp.NewProject();
			Background background = new Background();
			// Expected size 0, 0 lets the 37 by 11 file through, while ImageOfAnotherSizeIsRefused
			// shows that a nonzero size is enforced.
			background.ImagesSequence.setImage(0, ImageUtils.loadImage(TestApp.ImageFile(37, 11), 0, 0));
			Bitmap loaded = background.ImagesSequence.getImage(0);
			MemoryStream stream = new MemoryStream();

			ImageUtils.encodeWithRLE(loaded, new BinaryWriter(stream));
			// The decoder takes the width and height from the caller; the result must match the
			// loaded bitmap pixel for pixel.
			Bitmap decoded = ImageUtils.decodeWithRLE(stream.ToArray(), 37, 11);

			Assert.Equal(ProjectComponentState.Initialized, background.State);
			TestApp.AssertSamePixels(loaded, decoded);
		}

		[Fact]
		public void ImageSetAgainInItsPlaceStaysUsable()
		{
			Project project = TestApp.NewProject();
			DayInfo day = (DayInfo)project[1];
			DigitalClock clock = (DigitalClock)project[5];
			day.ImagesSequence.setImage(2, TestApp.Solid(4, 6, Color.Red));
			clock.SeparatorImage = TestApp.Solid(2, 6, Color.Blue);

			// Setting an image to the bitmap already in its slot must return true and still leave
			// exactly one loaded image with its colour intact.
			Assert.True(day.ImagesSequence.setImage(2, day.ImagesSequence.getImage(2)));
			clock.SeparatorImage = clock.SeparatorImage;

			Assert.Equal(1, day.ImagesSequence.LoadedImagesCount);
			Assert.Equal(Color.Red.ToArgb(), day.ImagesSequence.getImage(2).GetPixel(0, 0).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), clock.SeparatorImage.GetPixel(1, 5).ToArgb());
		}

		[Fact]
		public void RunsAreEncodedShortAndDamagedDataIsRefused()
		{
			// 300 four-byte pixels: pixels 0 to 199 are all zero, and pixels 200 to 299 each
			// differ only in their first byte. The limit 2 * 5 + 101 * 4 = 414 bytes is far below
			// the 1200 raw bytes.
			byte[] pixels = new byte[4 * 300];
			for (int i = 200; i < 300; i++)
				pixels[4 * i] = (byte)i;
			MemoryStream stream = new MemoryStream();

			ImageUtils.encodeWithRLE(pixels, new BinaryWriter(stream));
			byte[] encoded = stream.ToArray();

			Assert.True(encoded.Length < 2 * 5 + 101 * 4);
			// In a 30 by 10 image, pixel (10, 8) is index 8 * 30 + 10 = 250. Its first byte is 250
			// and it reads back as blue 250 with alpha 0, so the first byte in each group of four
			// is blue.
			Bitmap decoded = ImageUtils.decodeWithRLE(encoded, 30, 10);
			Assert.Equal(Color.FromArgb(0, 0, 0, 250).ToArgb(), decoded.GetPixel(10, 8).ToArgb());
			// 30 by 11 asks for 330 pixels, more than the 300 that were encoded, so decoding must
			// fail; the three-byte buffer must also be refused.
			Assert.ThrowsAny<Exception>(() => ImageUtils.decodeWithRLE(encoded, 30, 11));
			Assert.ThrowsAny<Exception>(() => ImageUtils.decodeWithRLE(new byte[] { 0x85, 1, 2 }, 2, 2));
		}

		[Fact]
		public void ImageOfAnotherSizeIsRefused()
		{
			string file = TestApp.ImageFile(10, 12);

			ExceptionForUser refused = Assert.Throws<ExceptionForUser>(() => ImageUtils.loadImage(file, 10, 13));

			Assert.Equal(Resources.Messages.InvalidImageSize, refused.Message);
			Assert.Equal(new Size(10, 12), ImageUtils.loadImage(file, 10, 12).Size);
		}

		[Fact]
		public void SavedImageTakesTheFormatOfTheFilterIndex()
		{
			Bitmap image = TestApp.Solid(5, 3, Color.Red);
			string png = TestApp.TempFile(".png");
			string bmp = TestApp.TempFile(".bmp");

			ImageUtils.saveImage(png, image, 2);
			ImageUtils.saveImage(bmp, image, 1);

			// PNG files start with byte 0x89 and BMP files with 'B'. So filter index 2 gives PNG,
			// and element 3 of the split filter, the pattern of the second entry, must be the PNG
			// pattern.
			Assert.Equal(0x89, File.ReadAllBytes(png)[0]);
			Assert.Equal((byte)'B', File.ReadAllBytes(bmp)[0]);
			TestApp.AssertSamePixels(image, ImageUtils.loadImage(png, 5, 3));
			Assert.Contains("*.png", ImageUtils.ExportFilter.Split('|')[3]);
		}

		[Fact]
		public void HandMadeFromTheFirstImageKeepsItsSizeAndTurns()
		{
			TestApp.NewProject();
			ClockHand hand = new ClockHand(ClockHandType.SecondsHand);
			Bitmap first = TestApp.Solid(30, 10, Color.Transparent);
			using (Graphics graphics = Graphics.FromImage(first))
				graphics.FillRectangle(Brushes.Black, 15, 4, 15, 2);
			string file = TestApp.TempFile(".png");
			first.Save(file);

			// With four images, image 2 is the first one turned half way, so the bar moves to the
			// left half. The test expects pixel (25, 5) transparent there and pixel (5, 5) opaque,
			// and a 90-degree turn keeps the 30 by 10 size.
			hand.setImagesFromFirst(file, 4);

			Assert.Equal(4, hand.ImagesCount);
			Assert.Equal(new Size(30, 10), ImageUtils.rotateImage(first, 90).Size);
			Assert.Equal(new Size(30, 10), hand.getImage(1).Size);
			Assert.Equal(255, hand.getImage(0).GetPixel(25, 5).A);
			Assert.Equal(0, hand.getImage(2).GetPixel(25, 5).A);
			Assert.Equal(255, hand.getImage(2).GetPixel(5, 5).A);
		}

		[Fact]
		public void NaturalOrderPutsHand2BeforeHand10()
		{
			// Digit runs are expected to compare by value, so 2 sorts before 10, "Hand2" sorts
			// among the lower-case names, and the bare prefix "hand" comes first.
			string[] names = { "hand10.png", "Hand2.png", "hand1.png", "hand002b.png", "hand" };

			Array.Sort(names, ns.StringLogicalComparer.Default);

			Assert.Equal(new[] { "hand", "hand1.png", "Hand2.png", "hand002b.png", "hand10.png" }, names);
		}

		[Fact]
		public void LiveDrawPicksTheImagesOfTheTime()
		{
			Project project = TestApp.NewProject();
			DayInfo day = (DayInfo)project[1];
			Color[] colors = new Color[10];
			for (int i = 0; i < 10; i++)
			{
				colors[i] = Color.FromArgb(255, 20 * i, 100, 200 - 10 * i);
				day.ImagesSequence.setImage(i, TestApp.Solid(4, 6, colors[i]));
			}
			day.Left = 10;
			ClockHand minutes = (ClockHand)project[7];
			minutes.importImages(new System.Collections.Generic.List<Bitmap> { TestApp.Solid(2, 2, Color.Red), TestApp.Solid(2, 2, Color.Lime), TestApp.Solid(2, 2, Color.Blue), TestApp.Solid(2, 2, Color.White) });
			Bitmap canvas = new Bitmap(20, 10);

			using (Graphics graphics = Graphics.FromImage(canvas))
			{
				// At 10:31 on day 23, the day digits 2 and 3 must be drawn side by side: x 11
				// falls in the first 4-pixel image, which starts at Left 10, and x 15 falls in the
				// second. For the four-image minutes hand the test expects image 2, the blue one.
				day.draw(graphics, new DateTime(2026, 12, 23, 10, 31, 0));
				minutes.draw(graphics, new DateTime(2026, 12, 23, 10, 31, 0));
			}

			Assert.Equal(colors[2].ToArgb(), canvas.GetPixel(11, 2).ToArgb());
			Assert.Equal(colors[3].ToArgb(), canvas.GetPixel(15, 2).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), canvas.GetPixel(1, 1).ToArgb());
		}
	}
}
