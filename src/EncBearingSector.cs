/*
 * Sector placed by bearing and distance. Build passes the sector type, radius, rad_i, rad_o,
 * start, sweep, unit, bearing and dist as nine values by position, with enums sent as their
 * numbers. The defaults are SectorObjType.Sector, zero sizes and angles, and UnitType.M.
 */
using System.Runtime.InteropServices;

namespace EnChartPresentation
{
	public class EncBearingSector : EncObject
	{
		public EncBearingSector()
		{
			this.sectorType = SectorObjType.Sector;
			this.radius = 0f;
			this.rad_i = this.rad_o = 0f;
			this.start = this.sweep = 0f;
			this.unit = UnitType.M;
			this.bearing = 0.0;
			this.dist = 0.0;
		}

		public SectorObjType sectorType;

		public float radius;

		public float rad_i;

		public float rad_o;

		public float start;

		public float sweep;

		public UnitType unit;

		public double bearing;

		public double dist;

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Build(EncLayer layer)
		{
			return this.BuildNative(layer, ObjType.BearingSector, null, new double[] { (int)this.sectorType, this.radius, this.rad_i, this.rad_o, this.start, this.sweep, (int)this.unit, this.bearing, this.dist });
		}
	}
}
