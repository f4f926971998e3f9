/*
 * Point marker placed by bearing and distance. Build sends the Ext enum and the unit as numbers
 * among its values; the defaults are PointExt.Rect, size 5 and UnitType.M.
 */
using System.Runtime.InteropServices;

namespace EnChartPresentation
{
	public class EncBearingPoint : EncObject
	{
		public EncBearingPoint()
		{
			this.Ext = PointExt.Rect;
			this.bearing = this.distance = 0.0;
			this.size = 5f;
			this.unit = UnitType.M;
		}

		public PointExt Ext;

		public double bearing;

		public double distance;

		public float size;

		public UnitType unit;

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Build(EncLayer layer)
		{
			return this.BuildNative(layer, ObjType.BearingPoint, null, new double[] { (int)this.Ext, this.bearing, this.distance, this.size, (int)this.unit });
		}
	}
}
