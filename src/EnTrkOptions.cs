/*
 * Option holders for track display and track lines. Each constructor only sets defaults that
 * callers can overwrite before the values are read elsewhere.
 */
using System;
using System.Windows.Media;

namespace EnChartPresentation
{
    public class TrackOptions
    {
        public TrackDisplayType view;
        public TrackType type;
        public UInt32 dueTime;
        public Int16 count;
        public Color color;
        public float Width;
        public bool isShow;

        public TrackOptions()
        {
            view = TrackDisplayType.Point;
            type = TrackType.Air;
            dueTime = 1;
            count = 10;
            color = Colors.Black;
            Width = 1f;
            // Tracks start hidden, while TrackLineOptions starts with isShow set to true.
            isShow = false;
        }
    }

    public class TrackLineOptions
    {
        public TrackType trackType;
        public TrackLineType lineType;
        public UInt32 repeat;
        public Color color;
        public float width;
        public bool isDir;
        public bool isOpp;
        public bool isShow;

        public TrackLineOptions()
        {
            trackType = TrackType.Surface;
            lineType = TrackLineType.Speed;
            // repeat starts at 1, and the direction and opposite flags both start off.
            repeat = 1;
            color = Colors.Black;
            width = 1f;
            isDir = false;
            isOpp = false;
            isShow = true;
        }
    }
}
