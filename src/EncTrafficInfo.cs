/*
 * A traffic info chart object built from a point path and flags. Build sends the converted points
 * along with isText and isLine as 1 or 0 and the gap value.
 */
using System.Runtime.InteropServices;
using System;
using System.Windows;
using System.Collections.Generic;

namespace EnChartPresentation
{
    public class EncTrafficInfo : EncObject
    {
        public bool isText;
        public bool isLine;
        /// <summary>
        /// gap is not set in the constructor, so it stays 0 unless a caller sets it.
        /// </summary>
        public Int16 gap;
        private Point[] points;

        public EncTrafficInfo()
        {
            isText = false;
            isLine = false;
        }

        public EncTrafficInfo SetPath(List<Point> points)
        {
            // The list is copied into a new array, whereas the params overload keeps the caller's
            // array itself.
            this.points = points.ToArray();
            GC.KeepAlive(this);
            return this;
        }
        public EncTrafficInfo SetPath(params Point[] points)
        {
            this.points = points;
            return this;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Build(EncLayer layer)
        {
            return BuildNative(layer, ObjType.TrafficInfo, LonLat(points), new double[] { isText ? 1 : 0, isLine ? 1 : 0, gap });
        }
    }
}
