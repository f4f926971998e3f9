namespace EnChartPresentation
{
	public class EncBearingImage : EncObject
	{
		public EncBearingImage()
		{
			this.image = "";
			// -1 for cx and cy leaves the image size unset.
			this.cx = -1;
			this.cy = -1;
			this.unit = UnitType.M;
		}

		public string image;

		public int cx;

		public int cy;

		public double bearing;

		public double dist;

		public UnitType unit;
	}
}
