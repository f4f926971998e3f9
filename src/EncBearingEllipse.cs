/*
 * Ellipse placed by bearing and distance, with two radii and a rotation. Build passes no points
 * and sends bearing, dist, rad_w, rad_h, the unit number and rot, in that order.
 */
using System.Runtime.InteropServices;

namespace EnChartPresentation
{
	public class EncBearingEllipse : EncObject
	{
		public EncBearingEllipse()
		{
			this.bearing = this.dist = 0.0;
			this.rad_w = this.rad_h = 0f;
			this.unit = UnitType.M;
			this.rot = 0f;
		}

		public double bearing;

		public double dist;

		public float rad_w;

		public float rad_h;

		public UnitType unit;

		public float rot;

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Build(EncLayer layer)
		{
			return this.BuildNative(layer, ObjType.BearingEllipse, null, new double[] { this.bearing, this.dist, this.rad_w, this.rad_h, (int)this.unit, this.rot });
		}
	}
}
