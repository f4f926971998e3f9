/*
 * Describes the own ship. Build sends lon and lat, then speed, course, heading, cx and cy,
 * together with the symbol string, to the layer.
 */
using System.Runtime.InteropServices;
using _iencx;

namespace EnChartPresentation;

public class EncOwnship : EncObject
{
    public string symbol;
    public double lon;
    public double lat;
    public float speed;
    public float course;
    public float heading;
    public int cx;
    public int cy;

    public EncOwnship()
    {
        symbol = "";
        lon = 127.0;
        lat = 34.0;
        speed = 0.0f;
        course = 0.0f;
        heading = 0.0f;
        // cx and cy start at -1, as in the bearing symbol.
        cx = -1;
        cy = -1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Build(EncLayer layer)
    {
        return BuildNative(layer, ObjType.Ownship, new double[] { lon, lat }, new double[] { speed, course, heading, cx, cy }, symbol);
    }
}
