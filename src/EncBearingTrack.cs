/*
 * Describes a bearing track for a layer. Build sends the position, then the text settings, color,
 * bearing, radius, unit and fixed-position flag as numbers by position.
 */
using System.Runtime.InteropServices;
using System.Windows.Media;
using _iencx;

namespace EnChartPresentation;

public class EncBearingTrack : EncObject
{
    public sbyte text;
    public int textSize;
    public Color textColor;
    public double bearing;
    public float radius;
    public UnitType unit;
    public double lon;
    public double lat;
    public bool bFixedPos;

    public EncBearingTrack(double bearing, double lon, double lat)
    {
        text = 98;
        textSize = 0;
        textColor = Colors.Black;
        this.bearing = bearing;
        radius = 0.0f;
        unit = UnitType.M;
        this.lon = lon;
        this.lat = lat;
        bFixedPos = false;
    }

    /// <summary>
    /// Without a position, lon and lat stay 0 and bFixedPos is true.
    /// </summary>
    public EncBearingTrack(double bearing)
    {
        text = 98;
        textSize = 0;
        textColor = Colors.Black;
        this.bearing = bearing;
        radius = 0.0f;
        unit = UnitType.M;
        lon = 0.0;
        lat = 0.0;
        bFixedPos = true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Build(EncLayer layer)
    {
        // textColor is sent as its packed integer from InteropHelpers.ColorToInt, unit as its enum
        // value, and bFixedPos as 1 or 0.
        return BuildNative(layer, ObjType.BearingTrack, new double[] { lon, lat }, new double[] { text, textSize, InteropHelpers.ColorToInt(textColor), bearing, radius, (int)unit, bFixedPos ? 1 : 0 });
    }
}
