/*
 * Options for selecting chart objects. The defaults are select-by-ID with ID UInt32.MaxValue, an
 * empty rect at the origin, a zero target point, no object type and single selection.
 */
using System;
using System.Windows;

namespace EnChartPresentation
{
    public class SelectOptions
    {
        public SelectMode mode;
    	public UInt32 id;
        public Rect rect;
        public Point target;
        public ObjType objType;
        public bool isMulti;
        public SelectOptions()
        {
            mode = SelectMode.ID;
            id = UInt32.MaxValue;
            rect = new Rect(0, 0, 0, 0);
            target = new Point(0.0, 0.0);
            objType = ObjType.None;
            isMulti = false;
        }
    }
}
