/*
 * Plain option holders for the grid, range-circle and azimuth-circle overlays. Each class only
 * fills its fields with defaults at creation, and callers read or change them elsewhere. In all
 * three classes, ID starts at UInt32.MaxValue and IsShow starts true.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace EnChartPresentation
{
    public class GridOptions
    {
        public UInt32 ID = UInt32.MaxValue;
        public Int32 TextSize = 11;                       //격자 표시내용 폰트 크기
        public bool IsFull = true;                          //격자선 표시 유무
        public bool IsText = true;                          //격자 표시내용 표시 유무
        public bool IsDMS = true;                           //격자 표시내용 표시 형식(경위도 유무)
        /// <summary>
        /// Each GridOptions gets its own EncPaint instance, so changing one grid's Color object
        /// does not change another's.
        /// </summary>
        public EncPaint Color = new EncPaint();
        public bool IsShow = true;
    }

    public class RangeCircleOptions
    {
        public UInt32 ID;
        public Int16 Count;                                 //거리원 갯수
        public float Distance;                              //거리원 반경거리
        public UnitType Unit;                               //거리 단위
        public Point origin;                                //거리원 원점좌표
        public bool IsOwnship;                              //본함 위치에 표시.
        public bool IsText;                                 //거리원 반경 내용 표시
        public EncPaint Color;
        public bool IsShow;

        public RangeCircleOptions()
        {
            ID = UInt32.MaxValue;
            // With the defaults, 8 circles are described with a Distance of 400 in Km units.
            Count = 8;
            Distance = 400;
            Unit = UnitType.Km;
            // The origin starts at (0, 0), and IsOwnship starts true.
            origin = new Point(0, 0);
            IsOwnship = true;
            IsText = true;
            // Each instance gets a new EncPaint, as in GridOptions.
            Color = new EncPaint();
            IsShow = true;
        }
    }

    public class AzimuthCircleOptions
    {
        public Int16 aac;
        public Int16 grad;
        public UInt32 ID;
        public bool IsText;
        public EncPaint Color;
        public bool IsShow;

        public AzimuthCircleOptions()
        {
            // aac and grad are plain values set to 30 and 0 here; this class does not interpret
            // them.
            aac = 30;
            grad = 0;
            ID = UInt32.MaxValue;
            IsText = true;
            Color = new EncPaint();
            IsShow = true;
        }
    }
}
