using System;
using System.Windows.Media;

internal class InteropHelpers
{
	internal unsafe static string MarshalAs(sbyte* str)
	{
		if (str != null)
		{
			return new string(str);
		}
		return null;
	}

	internal unsafe static string MarshalAs(char* str)
	{
		if (str != null)
		{
			return new string(str);
		}
		return null;
	}

	internal static uint ColorToInt(Color color, double opacity)
	{
		// Opacity outside 0 to 1 counts as fully opaque, so the color's alpha is kept unchanged.
		if (opacity < 0.0 || opacity > 1.0)
		{
			opacity = 1.0;
		}
		// Scales the existing alpha, e.g. A=200 with opacity 0.5 gives 100.
		color.A = Convert.ToByte((uint)(color.A * opacity) & 0xFFu);
		return ColorToInt(color);
	}

	internal static uint ColorToInt(Color color)
	{
		// Packs as ARGB, e.g. A=255,R=1,G=2,B=3 gives 0xFF010203; any color with zero alpha
		// becomes 0 whatever its RGB.
		return color.A != 0 ? (uint)(color.A << 24 | color.R << 16 | color.G << 8 | color.B) : 0u;
	}

	internal static Color IntToColor(uint color)
	{
		return Color.FromArgb((byte)(color >> 24), (byte)(color >> 16), (byte)(color >> 8), (byte)color);
	}
}
