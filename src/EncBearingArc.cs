/*
 * Arc placed by bearing and distance rather than by coordinates. Build passes no points and sends
 * radius, start, sweep, unit number, bearing and dist, in that order, as values.
 */
using System.Runtime.InteropServices;

namespace EnChartPresentation
{
	public class EncBearingArc : EncObject
	{
		public EncBearingArc()
		{
			this.radius = 0f;
			this.start = 0f;
			this.sweep = 0f;
			this.unit = UnitType.Km;
			this.bearing = 0.0;
			this.dist = 0.0;
		}

		public float radius;

		public float start;

		public float sweep;

		public UnitType unit;

		public double bearing;

		public double dist;

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Build(EncLayer layer)
		{
			return this.BuildNative(layer, ObjType.BearingArc, null, new double[] { this.radius, this.start, this.sweep, (int)this.unit, this.bearing, this.dist });
		}
	}
}
