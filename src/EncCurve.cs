/*
 * Holds a curve as an array of edge points and builds it on a layer from their LonLat conversion,
 * with no second parameter array.
 */
using System.Runtime.InteropServices;
using System;
using System.Windows;
using System.Runtime.CompilerServices;
using _iencx;
using CLRLiteC;

namespace EnChartPresentation;

public class EncCurve : EncObject, IEncEdges
{
    private Point[] points;

    public EncCurve(IChartObjectInfo info)
    {
        var flag = false;
        try
        {
            // A null info leaves _id at its default value.
            if (info != null)
            {
                _id = info.ID;
                GC.KeepAlive(this);
            }

            flag = true;
        }
        finally
        {
            if (!flag) Dispose(true);
        }
    }

    public EncCurve()
    {
    }
    #region IEncEdges

    public virtual Point[] Edges
    {
        get => points;
        // The setter goes through SetEdges, so an override also applies to property assignment.
        // The array itself is stored, not copied.
        set => SetEdges(value);
    }

    public virtual IEncEdges SetEdges(params Point[] points)
    {
        this.points = points;
        return this;
    }
    #endregion

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Build(EncLayer layer)
    {
        return BuildNative(layer, ObjType.Curve, LonLat(points), null);
    }
}
