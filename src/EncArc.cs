/*
 * Arc centred on a longitude/latitude point. Build sends the centre as its only point, and radius,
 * start, sweep and the unit's enum number as values, to BuildNative.
 */
using System.Runtime.InteropServices;

namespace EnChartPresentation
{
	public class EncArc : EncObject
	{
		public EncArc()
		{
			this.radius = 0f;
			this.start = 0f;
			this.sweep = 0f;
			this.unit = UnitType.Km;
			this.longitude = this.latitude = 0.0;
		}

		public float radius;

		public float start;

		public float sweep;

		public UnitType unit;

		public double longitude;

		public double latitude;

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Build(EncLayer layer)
		{
			return this.BuildNative(layer, ObjType.Arc, new double[] { this.longitude, this.latitude }, new double[] { this.radius, this.start, this.sweep, (int)this.unit });
		}
	}
}
