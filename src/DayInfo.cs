/*
 * Day-of-month component that draws the day as two digit images side by side, using the digit
 * value as the image index. It adds one saved flag, ShowLeadingZero, to the base format.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TVClockDesigner.Resources;
using Messages = TVClockDesigner.Resources.Messages;

namespace TVClockDesigner
{
	internal class DayInfo : FixedComponent
	{
		private bool _showLeadingZero = true;

		public DayInfo() : base( 10 )
		{ }

		public bool ShowLeadingZero
		{
			get { return _showLeadingZero; }
			set
			{
				if( _showLeadingZero != value )
				{
					_showLeadingZero = value;
					MainForm.Project.IsModified = true;
				}
			}
		}

		public override int FormatSize
		{
			get { return base.FormatSize + 1; }
		}

		public override int MinFormatSize
		{
			get { return base.MinFormatSize; }
		}

		public override string Name
		{
			get { return Strings.DayInfo; }
		}

		public override Fourcc RIFFHeader
		{
			get { return Fourcc.Day; }
		}

		public override int Width
		{
			get { return 2 * ImagesSequence.ImageWidth; }
		}

		public override int Height
		{
			get { return ImagesSequence.ImageHeight; }
		}

		public override Control createPropertiesControl()
		{
			return new DayPropertiesControl( this );
		}

		/// <summary>
		/// Draws nothing until every image is loaded. The units digit goes in the right half. For
		/// day 7 that is image 7, and the tens image 0 is drawn at Left only if ShowLeadingZero is
		/// set. Day 23 always draws images 2 and 3.
		/// </summary>
		public override void draw( Graphics graphics, DateTime dateTime )
		{
			if( ImagesSequence.LoadedImagesCount != ImagesSequence.ImagesCount )
				return;

			graphics.DrawImage( ImagesSequence.getImage( dateTime.Day % 10 ),
				Left + ImagesSequence.ImageWidth, Top, ImagesSequence.ImageWidth, ImagesSequence.ImageHeight );
			int tensDigit = dateTime.Day / 10;
			if( _showLeadingZero || tensDigit > 0 )
			{
				graphics.DrawImage( ImagesSequence.getImage( tensDigit ),
					Left, Top, ImagesSequence.ImageWidth, ImagesSequence.ImageHeight );
			}
		}

		/// <summary>
		/// The flag byte is read only when the record has a byte left after the base data, and is
		/// true otherwise. This matches MinFormatSize staying at the base size while FormatSize
		/// counts the extra byte.
		/// </summary>
		protected override int LoadFormat( BinaryReader reader, int dataSize )
		{
			int bytesRead = base.LoadFormat( reader, dataSize );
			_showLeadingZero = true;
			if( dataSize - bytesRead >= 1 )
			{
				_showLeadingZero = reader.ReadByte() != 0;
				bytesRead += 1;
			}
			return bytesRead;
		}

		protected override void SaveFormat( BinaryWriter writer )
		{
			base.SaveFormat( writer );
			writer.Write( (byte)( _showLeadingZero ? 1 : 0 ) );
		}
	}
}
