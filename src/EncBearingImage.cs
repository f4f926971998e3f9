/*
 * Image placed by bearing and distance. Build sends cx, cy, bearing, dist and the unit number as
 * values, and the image string as the only text; cx and cy start at -1.
 */
using System.Runtime.InteropServices;

namespace EnChartPresentation
{
	public class EncBearingImage : EncObject
	{
		public EncBearingImage()
		{
			this.image = "";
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

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Build(EncLayer layer)
		{
			return this.BuildNative(layer, ObjType.BearingImage, null, new double[] { this.cx, this.cy, this.bearing, this.dist, (int)this.unit }, this.image);
		}
	}
}
