/*
 * Draws the year as digit images from ImagesSequence, two or four digits wide, and stores the
 * chosen width as one byte after the base format data.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TVClockDesigner.Resources;

namespace TVClockDesigner
{
	internal class YearInfo : FixedComponent
	{
		public YearInfo()
			: base(10)
		{
		}

		public YearFormat Format
		{
			get { return _format; }
			set
			{
				// Acts only on a real change: it resizes the component and marks the project
				// modified, while assigning the current value does nothing.
				if (_format != value)
				{
					_format = value;
					onSizeChanged();
					MainForm.Project.IsModified = true;
				}
			}
		}

		public override int FormatSize
		{
			get
			{
				return base.FormatSize + 1;
			}
		}

		public override int MinFormatSize
		{
			get
			{
				return base.MinFormatSize + 1;
			}
		}

		public override string Name
		{
			get { return Strings.YearInfo; }
		}

		public override Fourcc RIFFHeader
		{
			get { return Fourcc.Year; }
		}

		public override int Width
		{
			get 
			{
				if (_format == YearFormat.FourDigits)
					return 4 * ImagesSequence.ImageWidth;
				return 2 * ImagesSequence.ImageWidth;
			}
		}

		public override int Height
		{
			get { return ImagesSequence.ImageHeight; }
		}

		public override Control createPropertiesControl()
		{
			return new YearInfoPropertiesControl(this);
		}

		public override void draw(Graphics graphics, DateTime dateTime)
		{
			// Nothing is drawn until every digit image is loaded, since any digit may be needed.
			if (ImagesSequence.LoadedImagesCount != ImagesSequence.ImagesCount)
				return;
			int year = dateTime.Year;
			int digits = _format == YearFormat.FourDigits ? 4 : 2;
			// Digits are drawn right to left from the last position.
			int x = Left + ImagesSequence.ImageWidth * (digits - 1);
			// For example, the year 2024 with two digits draws 4 at Left + ImageWidth and 2 at
			// Left, dropping the century; with four digits it draws 4, 2, 0 and 2. The loop also
			// stops when the year reaches zero, so a short year leaves the leading positions
			// empty.
			for (int i = 0; i < digits && year > 0; i++)
			{
				graphics.DrawImage(ImagesSequence.getImage(year % 10), x, Top, ImagesSequence.ImageWidth, ImagesSequence.ImageHeight);
				year /= 10;
				x -= ImagesSequence.ImageWidth;
			}
		}

		protected override int LoadFormat(BinaryReader reader, int dataSize)
		{
			int bytesRead = base.LoadFormat(reader, dataSize);
			// The format byte is read only if the chunk has a byte left after the base data;
			// otherwise _format keeps its current value.
			if (dataSize - bytesRead >= 1)
			{
				_format = (YearFormat)reader.ReadByte();
				bytesRead++;
			}
			return bytesRead;
		}

		protected override void SaveFormat(BinaryWriter writer)
		{
			base.SaveFormat(writer);
			// Writes one byte, matching the +1 in FormatSize and the byte LoadFormat reads.
			writer.Write((byte)_format);
		}

		private YearFormat _format;
	}
}
