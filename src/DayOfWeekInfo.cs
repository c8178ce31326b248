/*
 * Day-of-week component that draws one image per day, indexed by the DayOfWeek value, so Sunday is
 * image 0 and Saturday is image 6.
 */
using System;
using System.Drawing;
using TVClockDesigner.Resources;

namespace TVClockDesigner
{
	internal class DayOfWeekInfo : FixedComponent
	{
		public DayOfWeekInfo() : base( 7 )
		{ }

		/// <summary>
		/// Names follow the same Sunday-first order; any index outside 0 to 6 gives null.
		/// </summary>
		public override string getImageDescription( int nImage )
		{
			switch( nImage )
			{
				case 0:
					return Strings.Sunday;
				case 1:
					return Strings.Monday;
				case 2:
					return Strings.Tuesday;
				case 3:
					return Strings.Wednesday;
				case 4:
					return Strings.Thursday;
				case 5:
					return Strings.Friday;
				case 6:
					return Strings.Saturday;
			}
			return null;
		}

		public override string Name
		{
			get { return Strings.DayOfWeekInfo; }
		}

		public override Fourcc RIFFHeader
		{
			get { return Fourcc.DayOfWeek; }
		}

		public override void draw( Graphics graphics, DateTime dateTime )
		{
			// Nothing is drawn until every image in the sequence is loaded.
			if( ImagesSequence.LoadedImagesCount != ImagesSequence.ImagesCount )
				return;

			graphics.DrawImage( ImagesSequence.getImage( (int)dateTime.DayOfWeek ), Left, Top, ImagesSequence.ImageWidth, ImagesSequence.ImageHeight );
		}
	}
}
