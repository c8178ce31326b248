/*
 * A screen component drawn from a fixed number of same-size images, placed by Left and Top, with
 * one image previewed at a time. The ImagesSequence owns the images and their size, and Width and
 * Height come from it. Its SizeChanged event is passed on as this component's SizeChanged. Its
 * Changed event recomputes State and marks the project modified. On disk the component is a format
 * chunk followed by the sequence's image chunks. load reads the format first, because the image
 * width and height stored there are what the sequence needs in order to read its images.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TVClockDesigner
{
	/// <summary>
	/// A component drawn from a fixed number of same-size images. Its format chunk holds left, top
	/// and the image size; its images follow in the ImagesSequence's own chunks.
	/// </summary>
	internal abstract class FixedComponent : GraphicProjectComponent
	{
		/// <summary>
		/// _left and _top are written directly by LoadFormat, so loading raises no PositionChanged
		/// and does not mark the project modified.
		/// </summary>
		private int _left;
		private int _top;
		/// <summary>
		/// These hold the size read from the format chunk only until it is handed to
		/// ImagesSequence.load; SaveFormat writes the sequence's current size instead.
		/// </summary>
		private int _loadedImageWidth;
		private int _loadedImageHeight;

		protected FixedComponent(int imagesCount)
		{
			ImagesSequence = new ImagesSequence(imagesCount);
			ImagesSequence.SizeChanged += ImagesSequence_SizeChanged;
			ImagesSequence.Changed += ImagesSequence_Changed;
		}

		public ImagesSequence ImagesSequence { get; private set; }

		/// <summary>
		/// -1 means nothing is previewed; drawPreview draws nothing for any index outside
		/// 0..ImagesCount-1.
		/// </summary>
		public int SelectedImage { get; set; } = -1;

		public event EventHandler PositionChanged, SizeChanged;

		public virtual string getImageDescription(int nImage)
		{
			return nImage.ToString();
		}

		public override int Left
		{
			get { return _left; }
			set
			{
				// Assigning the current value does nothing, so focus leaving an unchanged text box
				// neither raises PositionChanged nor marks the project modified.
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
			get { return ImagesSequence.ImageWidth; }
		}

		public override int Height
		{
			get { return ImagesSequence.ImageHeight; }
		}

		/// <summary>
		/// Left, top, image width and image height, as four Int32s.
		/// </summary>
		public virtual int FormatSize
		{
			get { return 16; }
		}

		/// <summary>
		/// load rejects a format chunk smaller than this; it is kept apart from FormatSize, so an
		/// override can accept a shorter chunk than it writes.
		/// </summary>
		public virtual int MinFormatSize
		{
			get { return 16; }
		}

		public override Control createPropertiesControl()
		{
			return new FixedComponentPropertiesControl(this);
		}

		public override void drawPreview(Graphics graphics)
		{
			if (SelectedImage < 0 || SelectedImage >= ImagesSequence.ImagesCount)
				return;
			Bitmap image = ImagesSequence.getImage(SelectedImage);
			if (image != null)
				graphics.DrawImage(image, Left, Top, image.Width, image.Height);
		}

		/// <summary>
		/// dataSize is the payload of the component's chunk: the format chunk, then the images,
		/// which stop at the first chunk that is not an image.
		/// </summary>
		public override void load(BinaryReader reader, int dataSize)
		{
			long startPos = reader.BaseStream.Position;
			using (RiffChunkInfo chunk = RiffChunkInfo.ReadChunk(reader, Fourcc.Format))
			{
				if (chunk.Size < MinFormatSize)
					throw new Exception("Invalid section size.");
				// The chunk size is passed on so that an override can read fields beyond the base
				// 16 bytes.
				LoadFormat(reader, (int)chunk.Size);
			}
			// The image data gets whatever the format chunk left of the payload: if the format
			// chunk, header included, took 24 bytes of a 1000-byte payload, 976 bytes remain for
			// the images.
			ImagesSequence.load(reader, _loadedImageWidth, _loadedImageHeight, dataSize - (int)(reader.BaseStream.Position - startPos));
			// State and the size event are refreshed only after the images are in, so listeners
			// see the loaded size.
			State = CheckState();
			onSizeChanged();
		}

		public override void save(BinaryWriter writer)
		{
			using (RiffChunkInfo.CreateChunk(writer, Fourcc.Format))
			{
				SaveFormat(writer);
			}
			ImagesSequence.save(writer);
		}

		/// <summary>
		/// Returns the number of bytes read.
		/// </summary>
		protected virtual int LoadFormat(BinaryReader reader, int dataSize)
		{
			_left = reader.ReadInt32();
			_top = reader.ReadInt32();
			_loadedImageWidth = reader.ReadInt32();
			_loadedImageHeight = reader.ReadInt32();
			// An override adds its own byte count to this base 16.
			return 16;
		}

		protected virtual void SaveFormat(BinaryWriter writer)
		{
			writer.Write(_left);
			writer.Write(_top);
			writer.Write(ImagesSequence.ImageWidth);
			writer.Write(ImagesSequence.ImageHeight);
		}

		/// <summary>
		/// With 10 slots, 0 loaded gives NotInitialized, 10 give Initialized, and 3 give
		/// PartiallyInitialized.
		/// </summary>
		protected virtual ProjectComponentState CheckState()
		{
			if (ImagesSequence.LoadedImagesCount == 0)
				return ProjectComponentState.NotInitialized;
			if (ImagesSequence.LoadedImagesCount == ImagesSequence.ImagesCount)
				return ProjectComponentState.Initialized;
			return ProjectComponentState.PartiallyInitialized;
		}

		protected virtual void onSizeChanged()
		{
			SizeChanged?.Invoke(this, null);
		}

		private void ImagesSequence_SizeChanged(object sender, EventArgs e)
		{
			onSizeChanged();
		}

		private void ImagesSequence_Changed(object sender, EventArgs e)
		{
			State = CheckState();
			MainForm.Project.IsModified = true;
		}

		protected override void Dispose(bool disposing)
		{
			// The sequence is disposed only on an explicit Dispose and only once, guarded by
			// _disposed.
			if (!_disposed && disposing)
				ImagesSequence.Dispose();
			base.Dispose(disposing);
		}
	}
}
