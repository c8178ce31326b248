/*
 * Draws image 0 of the inherited image sequence at the component's position, and uses the same
 * resource string as both the component name and the description of its only image.
 */
using System.Drawing;


namespace TVClockDesigner
{
	class Background : FixedComponent
	{
		public Background() : base(1)
		{
		}


		public override string getImageDescription(int nImage)
		{
			return Resources.Strings.Background;
		}

		public override string Name
		{
			get { return Resources.Strings.Background; }
		}

		public override Fourcc RIFFHeader
		{
			get { return Fourcc.Background; }
		}


		public override void draw(Graphics graphics, System.DateTime dateTime)
		{
			// Drawing waits until every image in the sequence has loaded, so a partly loaded
			// sequence is never handed to DrawImage.
			if (ImagesSequence.LoadedImagesCount != ImagesSequence.ImagesCount) return;
			graphics.DrawImage(ImagesSequence.getImage(0), Left, Top, ImagesSequence.ImageWidth, ImagesSequence.ImageHeight);
		}			
	}
}
