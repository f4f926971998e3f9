/*
 * Stroke and fill settings for a chart object, copied into the native _t_color_ struct when the
 * object is built. The defaults draw a red stroke of width 1, with DrawStyle.Inner and
 * LineStyle.DashDash, and no fill.
 */
using System.Windows.Media;
using _iencx;

namespace EnChartPresentation
{
	public partial class EncPaint
	{
		public EncPaint()
		{
			this.IsStroke = true;
			this.LineColor = Colors.Red;
			this.StrokeWidth = 1f;
			this.StrokeType = DrawStyle.Inner;
			this.StrokeStyle = LineStyle.DashDash;
			this.UserStrokeStyle = 0;
			this.IsFill = false;
			this.FillColor = Colors.Red;
			this.FillType = DrawStyle.None;
			this.FillStyle = FillStyle.Hor;
			this.UserFillStyle = 0;
		}

		internal unsafe _t_color_* ToNativeColor(_t_color_* b)
		{
			// The caller's struct is filled and the same pointer returned, so the call can sit
			// inline as an argument.
			this.Build(b);
			return b;
		}

		/// <summary>
		/// Fills the native paint: colours packed by InteropHelpers.ColorToInt, styles as numbers.
		/// </summary>
		internal unsafe void Build(_t_color_* b)
		{
			b->IsStroke = this.IsStroke;
			b->LineColor = InteropHelpers.ColorToInt(this.LineColor);
			b->StrokeWidth = this.StrokeWidth;
			// Enum styles are sent as their underlying numbers, so reordering the members of
			// DrawStyle, LineStyle or FillStyle changes what the engine receives.
			b->StrokeType = (int)this.StrokeType;
			b->StrokeStyle = (int)this.StrokeStyle;
			b->UserStrokeStyle = this.UserStrokeStyle;
			b->IsFill = this.IsFill;
			b->FillColor = InteropHelpers.ColorToInt(this.FillColor);
			b->FillType = (int)this.FillType;
			b->FillStyle = (int)this.FillStyle;
			b->UserFillStyle = this.UserFillStyle;
		}

		public bool IsStroke;

		public Color LineColor;

		public float StrokeWidth;

		public DrawStyle StrokeType;

		public LineStyle StrokeStyle;

		public short UserStrokeStyle;

		public bool IsFill;

		public Color FillColor;

		public DrawStyle FillType;

		public FillStyle FillStyle;

		public short UserFillStyle;
	}
}
