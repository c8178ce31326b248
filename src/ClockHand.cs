/*
 * Holds one clock hand (hours, minutes or seconds) as a series of bitmaps, one per position around
 * the dial, and draws the bitmap matching a given time. A series comes from rotating one image,
 * loading several files, importing a list or reading RIFF chunks. Each path disposes the old
 * series before replacing it and updates State. Position and format setters mark the shared
 * project as modified and raise PositionChanged, while series replacements raise SizeChanged. save
 * writes a Format chunk and one RLE-encoded Image chunk per bitmap, and load reads that layout
 * back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace TVClockDesigner
{
	class ClockHand : GraphicProjectComponent
	{
		private Bitmap[] _bitmaps;
		private ClockHandType _type;
		private ClockHandFormat _format;
		private int _left;
		private int _top;

		/// <summary>
		/// -1 means no image is selected. drawPreview draws nothing for any value outside the
		/// series.
		/// </summary>
		public int SelectedImage { get; set; } = -1;


		public ClockHand(ClockHandType type)
		{
			_type = type;
		}


		public ClockHandType HandType
		{
			get { return _type; }
		}

		public ClockHandFormat Format
		{
			get { return _format; }
			set
			{
				if (_format != value)
				{
					_format = value;
					MainForm.Project.IsModified = true;
				}
			}
		}

		public int ImagesCount
		{
			get { return _bitmaps == null ? 0 : _bitmaps.Length; }
		}


		public event EventHandler PositionChanged, SizeChanged;


		/// <summary>
		/// Byte count of the four Int32 fields (left, top, width, height) at the start of a Format
		/// chunk. load rejects shorter chunks.
		/// </summary>
		private int _minFormatSize = 16;


		/// <summary>
		/// Each bitmap is disposed separately with its exceptions swallowed, so one failure does
		/// not stop the rest from being released.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_disposed) return;
			
			if (disposing)
			{
				if (_bitmaps != null)
				{
					for (int i = 0; i < _bitmaps.Length; ++i)
					{
						try
						{
							if (_bitmaps[i] != null) _bitmaps[i].Dispose();
						}
						catch
						{
						}
					}
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Callers must keep nImage below ImagesCount.
		/// </summary>
		public Bitmap getImage(int nImage)
		{
			return _bitmaps[nImage];
		}

		public string getImageDescription(int nImage)
		{
			switch (_type)
			{
			case ClockHandType.HoursHand:
			{
				// The series divides 12 or 24 hours evenly. Example: with the 12-hour format, 720
				// images and nImage 1, the result is 43,200,000 / 720 = 60,000 ms, shown as 0 h 1
				// min 0 s 0 ms.
				double msIntoDay = (_format == ClockHandFormat.e12Hour ? 12 : 24) * 60 * 60 * 1000.0 * nImage / _bitmaps.Length;
				int hour = (int)(msIntoDay / (60 * 60 * 1000.0));
				double msIntoHour = msIntoDay - hour * 60 * 60 * 1000;
				int minute = (int)(msIntoHour / (60 * 1000.0));
				double msIntoMinute = msIntoHour - minute * 60 * 1000;
				int second = (int)(msIntoMinute / 1000);
				int millisecond = (int)(msIntoMinute - second * 1000);
				return string.Format(Resources.Strings.HoursHandPosition, hour, minute, second, millisecond);
			}

			case ClockHandType.MinutesHand:
			{
				// Example: with 60 images, nImage 15 gives 900,000 ms, which is 15 min 0 s 0 ms.
				double msIntoHour = 60 * 60 * 1000.0 * nImage / _bitmaps.Length;
				int minute = (int)(msIntoHour / (60 * 1000.0));
				double msIntoMinute = msIntoHour - minute * 60 * 1000;
				int second = (int)(msIntoMinute / 1000);
				int millisecond = (int)(msIntoMinute - second * 1000);
				return string.Format(Resources.Strings.MinutesHandPosition, minute, second, millisecond);
			}

			case ClockHandType.SecondsHand:
			{
				// Example: with 60 images, nImage 30 gives 30,000 ms, which is 30 s 0 ms.
				double msIntoMinute = 60 * 1000.0 * nImage / _bitmaps.Length;
				int second = (int)(msIntoMinute / 1000);
				int millisecond = (int)(msIntoMinute - second * 1000);
				return string.Format(Resources.Strings.SecondsHandPosition, second, millisecond);
			}

			default: return null;
			}
		}

		/// <summary>
		/// Image i is the first image rotated by i * 360 / cPositions using integer division. With
		/// cPositions 7, image 1 turns 51 degrees and image 2 turns 102. A cPositions of 0 or 1
		/// yields only the loaded image.
		/// </summary>
		public void setImagesFromFirst(string fileName, int cPositions)
		{
			List<Bitmap> newBitmaps = new List<Bitmap>();
			try
			{
				newBitmaps.Add(ImageUtils.loadImage(fileName, 0, 0));
				// The angles are whole degrees.
				for (int i = 1; i < cPositions; ++i) newBitmaps.Add(ImageUtils.rotateImage(newBitmaps[0], i * 360 / cPositions));
				// Only the first bitmaps are compared. The check must run before disposeData
				// clears _bitmaps.
				bool sizeChanged = _bitmaps == null || newBitmaps[0].Width != _bitmaps[0].Width || newBitmaps[0].Height != _bitmaps[0].Height;
				disposeData();
				_bitmaps = newBitmaps.ToArray();
				State = ProjectComponentState.Initialized;
				if (sizeChanged) SizeChanged?.Invoke(this, null);
			}
			catch
			{
				// The current series is kept. Only the partly built list is released before
				// rethrowing.
				foreach (Bitmap bitmap in newBitmaps) if (_bitmaps == null || Array.IndexOf(_bitmaps, bitmap) < 0) bitmap.Dispose();
				newBitmaps.Clear();
				throw;
			}
			// The project is marked modified only on success, because the failure path rethrows
			// first.
			MainForm.Project.IsModified = true;
		}

		public void loadAllImages(string[] fileNames)
		{
			List<Bitmap> newBitmaps = new List<Bitmap>();
			try
			{
				newBitmaps.Add(ImageUtils.loadImage(fileNames[0], 0, 0));
				// The first file's width and height are passed as the size for every later file.
				// An empty array throws at fileNames[0], which leaves the current series in place.
				for (int i = 1; i < fileNames.Length; ++i) newBitmaps.Add(ImageUtils.loadImage(fileNames[i], newBitmaps[0].Width, newBitmaps[0].Height));
				bool sizeChanged = _bitmaps == null || newBitmaps[0].Width != _bitmaps[0].Width || newBitmaps[0].Height != _bitmaps[0].Height;
				disposeData();
				_bitmaps = newBitmaps.ToArray();
				State = ProjectComponentState.Initialized;
				if (sizeChanged) SizeChanged?.Invoke(this, null);
			}
			catch
			{
				foreach (Bitmap bitmap in newBitmaps) if (_bitmaps == null || Array.IndexOf(_bitmaps, bitmap) < 0) bitmap.Dispose();
				newBitmaps.Clear();
				throw;
			}
			MainForm.Project.IsModified = true;
		}

		/// <summary>
		/// Takes the given bitmaps as the new series and disposes the old one. An empty list sets
		/// State back to NotInitialized. Unlike the other loaders, it raises SizeChanged
		/// unconditionally and does not mark the project modified.
		/// </summary>
		public void importImages(List<Bitmap> bitmaps)
		{
			disposeData();
			_bitmaps = bitmaps.ToArray();
			State = _bitmaps.Length == 0 ? ProjectComponentState.NotInitialized : ProjectComponentState.Initialized;
			SizeChanged?.Invoke(this, null);
		}

		public void clearAllImages()
		{
			// SizeChanged fires only if a series existed. The project is marked modified even when
			// nothing was cleared.
			bool fire = _bitmaps != null;
			disposeData();
			if (fire) SizeChanged?.Invoke(this, null);
			MainForm.Project.IsModified = true;
		}


		public override string Name
		{
			get
			{
				switch (_type)
				{
				case ClockHandType.HoursHand:   return Resources.Strings.HoursHand;
				case ClockHandType.MinutesHand: return Resources.Strings.MinutesHand;
				case ClockHandType.SecondsHand: return Resources.Strings.SecondsHand;
				default: return null;
				}
			}
		}

		public override int Left
		{
			get { return _left; }
			set
			{
				// An unchanged value does nothing. A change raises PositionChanged and then marks
				// the project modified.
				if (_left != value)
				{
					_left = value;
					PositionChanged?.Invoke(this, null);
					MainForm.Project.IsModified = true;
				}
			}
		}

		public override int Top
		{
			get { return _top; }
			set
			{
				if (_top != value)
				{
					_top = value;
					PositionChanged?.Invoke(this, null);
					MainForm.Project.IsModified = true;
				}
			}
		}

		public override int Width
		{
			// The first bitmap's size stands for the whole series. The size is 0 when there are no
			// images.
			get { return _bitmaps == null ? 0 : _bitmaps[0].Width; }
		}

		public override int Height
		{
			get { return _bitmaps == null ? 0 : _bitmaps[0].Height; }
		}


		public override Fourcc RIFFHeader
		{
			get
			{
				switch (_type)
				{
				case ClockHandType.HoursHand:   return Fourcc.HoursHand;
				case ClockHandType.MinutesHand: return Fourcc.MinutesHand;
				case ClockHandType.SecondsHand: return Fourcc.SecondsHand;
				default: return null;
				}
			}
		}


		public override Control createPropertiesControl()
		{
			// The hours hand gets its own properties control. The minutes and seconds hands share
			// ClockHandPropertiesControl.
			if (_type == ClockHandType.HoursHand) return new HoursPropertiesControl(this);
			return new ClockHandPropertiesControl(this);
		}
		

		public override void draw(Graphics graphics, DateTime dateTime)
		{
			if (_bitmaps == null) return;
			Bitmap selectedImage = null;
			switch (_type)
			{
			case ClockHandType.HoursHand:
				// Example: 15:30:00 with the 12-hour format and 720 images. The hour wraps to 3,
				// plus 30/60 gives 3.5, and 3.5 / 12 * 720 selects image 210.
				int maxHour = _format == ClockHandFormat.e12Hour ? 12 : 24;
				// Hour is at most 23, so one subtraction wraps it.
				selectedImage = _bitmaps[(int)(((dateTime.Hour < maxHour ? dateTime.Hour : dateTime.Hour - maxHour) + (dateTime.Minute + (dateTime.Second + dateTime.Millisecond / 1000.0) / 60.0) / 60.0) / maxHour * _bitmaps.Length)];
				break;
			case ClockHandType.MinutesHand:
				// Example: 45:30 with 60 images gives 45.5 / 60 * 60, which truncates to image 45.
				selectedImage = _bitmaps[(int)((dateTime.Minute + (dateTime.Second + dateTime.Millisecond / 1000.0) / 60.0) / 60.0 * _bitmaps.Length)];
				break;
			case ClockHandType.SecondsHand:
				// Example: 12.5 seconds with 60 images selects image 12.
				selectedImage = _bitmaps[(int)((dateTime.Second + dateTime.Millisecond / 1000.0) / 60 * _bitmaps.Length)];
				break;
			}
			graphics.DrawImage(selectedImage, _left, _top, selectedImage.Width, selectedImage.Height);
		}
		
		public override void drawPreview(Graphics graphics)
		{
			if (_bitmaps == null) return;
			if (SelectedImage < 0 || SelectedImage >= _bitmaps.Length) return;
			graphics.DrawImage(_bitmaps[SelectedImage], _left, _top, _bitmaps[SelectedImage].Width, _bitmaps[SelectedImage].Height);
		}


		protected int MinFormatSize
		{
			get { return _minFormatSize; }
		}


		/// <summary>
		/// dataSize arrives including the item's own 8-byte header. Every chunk read afterwards is
		/// subtracted from it, and any negative result means the section is malformed.
		/// </summary>
		public override void load(BinaryReader reader, int dataSize)
		{
			dataSize -= 8; // -(4('item_type')+4('item_size')) 
			if (dataSize < 0) throw new Exception("Invalid section size.");

			int width = 0, height = 0;
			using (RiffChunkInfo chunk = RiffChunkInfo.ReadChunk(reader, Fourcc.Format))
			{
				int cbytesRead = 0;
				if (chunk.Size < MinFormatSize) throw new Exception("Invalid section size.");
				dataSize -= (int)chunk.Size;
				if (dataSize < 0) throw new Exception("Invalid section size.");
				_left = reader.ReadInt32();
				_top = reader.ReadInt32();
				width = reader.ReadInt32();
				height = reader.ReadInt32();
				// Rejects non-positive sizes and sizes whose 4-bytes-per-pixel buffer would exceed
				// int.MaxValue, which is the buffer save allocates. For example, 30000 x 20000
				// needs 2.4 billion bytes and is refused.
				if (width <= 0 || height <= 0 || 4L * width * height > int.MaxValue) throw new Exception("Invalid image size.");
				cbytesRead += MinFormatSize;
				// The 2-byte format flag is read only from chunks of at least 18 bytes. A value of
				// 0 means 12-hour and any other value means 24-hour. save writes the flag only for
				// 24-hour, so a 16-byte chunk loads as 12-hour.
				if (cbytesRead <= chunk.Size - 2)
				{
					_format = reader.ReadInt16() == 0 ? ClockHandFormat.e12Hour : ClockHandFormat.e24Hour;
					cbytesRead += 2;
				}
				else _format = ClockHandFormat.e12Hour;
			}

			int cbytes = 0;
			List<Bitmap> newBitmaps = new List<Bitmap>();
			try
			{
				// Each Image chunk consumes its 8 header bytes plus its payload. The loop ends
				// once the remaining section size is used up.
				while (cbytes < dataSize)
				{
					using (RiffChunkInfo chunk = RiffChunkInfo.ReadChunk(reader, Fourcc.Image))
					{
						byte[] data = reader.ReadBytes((int)chunk.Size);
						newBitmaps.Add(ImageUtils.decodeWithRLE(data, width, height));
						cbytes += 8 + (int)chunk.Size;
					}
				}
				disposeData();
				_bitmaps = newBitmaps.ToArray();
				State = ProjectComponentState.Initialized;
			}
			catch
			{
				// On failure both the partial list and the current series are discarded, leaving
				// the hand NotInitialized. setImagesFromFirst and loadAllImages keep the old
				// series instead.
				foreach (Bitmap bitmap in newBitmaps) bitmap.Dispose();
				newBitmaps.Clear();
				disposeData();
				throw;
			}
		}

		public override void save(BinaryWriter writer)
		{
			// Nothing is written when there are no images, so no Format chunk appears either.
			if (_bitmaps == null) return;

			using (RiffChunkInfo chunk = RiffChunkInfo.CreateChunk(writer, Fourcc.Format))
			{
				writer.Write(_left);
				writer.Write(_top);
				writer.Write(_bitmaps[0].Width);
				writer.Write(_bitmaps[0].Height);
				if (_format != ClockHandFormat.e12Hour) writer.Write((short)1);
			}

			// One buffer sized from the first bitmap at 4 bytes per pixel is reused for every
			// image. Each bitmap is locked as 32bpp ARGB, copied, unlocked in finally even if the
			// copy throws, and then RLE-encoded into its own Image chunk.
			byte[] array = new byte[4 * _bitmaps[0].Width * _bitmaps[0].Height];
			Rectangle frame = new Rectangle(0, 0, _bitmaps[0].Width, _bitmaps[0].Height);
			for (int i = 0; i < _bitmaps.Length; ++i)
			{
				using (RiffChunkInfo chunk = RiffChunkInfo.CreateChunk(writer, Fourcc.Image))
				{
					BitmapData data = _bitmaps[i].LockBits(frame, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
					try
					{
						Marshal.Copy(data.Scan0, array, 0, array.Length);
					}
					finally
					{
						_bitmaps[i].UnlockBits(data);
					}
					ImageUtils.encodeWithRLE(array, writer);
				}
			}
		}


		/// <summary>
		/// Sets State to NotInitialized even when no series was held.
		/// </summary>
		private void disposeData()
		{
			if (_bitmaps != null)
			{
				for (int i = 0; i < _bitmaps.Length; ++i)
				{
					if (_bitmaps[i] != null) _bitmaps[i].Dispose();
				}
				_bitmaps = null;
			}
			State = ProjectComponentState.NotInitialized;
		}
	}
}
