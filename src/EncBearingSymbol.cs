/*
 * Describes a bearing symbol and hands it to a layer. Build packs the position into one array and
 * the track type, speed, course, heading, cx, cy, bearing and fixed-position flag into a second,
 * with the symbol string alongside.
 */
using System.Runtime.InteropServices;
using _iencx;
using System.Runtime.CompilerServices;

namespace EnChartPresentation;

public class EncBearingSymbol : EncObject
{
    public string symbol;
    public TrackType trackType;
    public float speed;
    public float course;
    public float heading;
    public int cx;
    public int cy;
    public double bearing;
    public double lon;
    public double lat;
    public bool bFixedPos;

    public EncBearingSymbol(double bearing, double lon, double lat)
    {
        symbol = "";
        trackType = TrackType.Surface;
        speed = 0.0f;
        course = 0.0f;
        heading = 0.0f;
        cx = -1;
        cy = -1;
        this.bearing = bearing;
        this.lon = lon;
        this.lat = lat;
        bFixedPos = false;
    }

    /// <summary>
    /// In the bearing-only form, the position stays 0,0 and bFixedPos is true, which is sent as 1.
    /// </summary>
    public EncBearingSymbol(double bearing)
    {
        symbol = "";
        trackType = TrackType.Surface;
        speed = 0.0f;
        course = 0.0f;
        heading = 0.0f;
        cx = -1;
        cy = -1;
        this.bearing = bearing;
        lon = 0.0;
        lat = 0.0;
        bFixedPos = true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Build(EncLayer layer)
    {
        // Values travel by position in the arrays, so reordering them changes what BuildNative
        // receives. trackType is sent as its integer value.
        return BuildNative(layer, ObjType.BearingSymbol, new double[] { lon, lat }, new double[] { (int)trackType, speed, course, heading, cx, cy, bearing, bFixedPos ? 1 : 0 }, symbol);
    }
}
