using System.Runtime.InteropServices;

namespace EnChartPresentation
{
    public class EncPoint : EncObject
    {
        /// <summary>
        /// 점 모양 (PointInterface 참조)
        /// </summary>
        public PointExt Ext;

        /// <summary>
        /// pivot 경도.
        /// </summary>
        public double longitude;

        /// <summary>
        /// pivot 위도.
        /// </summary>
        public double latitude;

        /// <summary>
        /// 객체 표시 크기
        /// </summary>
        public float size;

        /// <summary>
        /// 길이 해석 기준  (SC/RC/M/DEG)
        /// </summary>
        public UnitType unit;

        /// <summary>
        /// Defaults to a rectangle marker of size 5 in metres at 0,0.
        /// </summary>
        public EncPoint()
        {
            Ext = PointExt.Rect;
            longitude = 0;
            latitude = 0;
            size = 5;
            unit = UnitType.M;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Build(EncLayer layer)
        {
            return BuildNative(layer, ObjType.Point, new double[] { longitude, latitude }, new double[] { (int)Ext, size, (int)unit });
        }
    }
}
