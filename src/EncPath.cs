/*
 * A path chart object whose vertices are set through Edges or SetEdges and converted by LonLat
 * when Build passes them to the native layer. The info-based constructor copies only the ID and
 * leaves the vertices unset.
 */
using System.Runtime.InteropServices;
using System;
using System.Windows;
using System.Runtime.CompilerServices;

namespace EnChartPresentation
{
    public class EncPath : EncObject, IEncEdges
    {
        private Point[] points;

        public EncPath(IChartObjectInfo info)
        {
            try
            {
                // A null info leaves the path with its default ID.
                if (info == null) return;

                _id = info.ID;
                GC.KeepAlive(this);
            }
            catch (Exception) { Dispose(true); throw; }
        }

        public EncPath()
        {

        }

        public virtual Point[] Edges
        {
            get { return points; }
            set { SetEdges(value); }
        }

        public virtual IEncEdges SetEdges(params Point[] points)
        {
            // Stores the caller's array itself, so later changes to it show up at the next Build;
            // returns this so calls can be chained.
            this.points = points;
            return this;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Build(EncLayer layer)
        {
            return BuildNative(layer, ObjType.Path, LonLat(points), null);
        }
    }
}
