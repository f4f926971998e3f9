/*
 * Option holders for finding and tracking chart objects. FindOptions defaults to lookup by ID with
 * UInt32.MaxValue and no object type. TrackingOptions carries only a target point at the origin
 * and an object type of ObjType.None.
 */
using System;

namespace EnChartPresentation
{
    public class FindOptions
    {
        public FindMode mode;
        public UInt32 id;
        public System.Windows.Point target;
        public ObjType objType;

        public FindOptions()
        {
            mode = FindMode.ID;
            id = UInt32.MaxValue;
            target = new System.Windows.Point(0, 0);
            objType = ObjType.None;
        }
    }

    public class TrackingOptions
    {
        public System.Windows.Point target;
        public ObjType objType;

        public TrackingOptions()
        {
            target = new System.Windows.Point(0, 0);
            objType = ObjType.None;
        }
    }
}
