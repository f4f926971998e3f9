/*
 * Describes an ellipse by centre, two radii in a unit, and a rotation. Build sends the centre,
 * then rad_w, rad_h, the unit's integer value and rot.
 */
using System.Runtime.InteropServices;
using _iencx;

namespace EnChartPresentation;

public class EncEllipse : EncObject
{
    public double longitude;
    public double latitude;
    public float rad_w;
    public float rad_h;
    public UnitType unit;
    public float rot;

    public EncEllipse()
    {
        longitude = 0.0;
        latitude = 0.0;
        rad_w = 0.0f;
        rad_h = 0.0f;
        unit = UnitType.M;
        rot = 0.0f;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Build(EncLayer layer)
    {
        return BuildNative(layer, ObjType.Ellipse, new double[] { longitude, latitude }, new double[] { rad_w, rad_h, (int)unit, rot });
    }
}
