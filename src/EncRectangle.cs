using System.Runtime.InteropServices;

namespace EnChartPresentation
{
    public class EncRectangle : EncObject
    {
        /// <summary>
        /// 좌측 상단 pivot 경도.
        /// </summary>
        public double l;

        /// <summary>
        /// 좌측 상단 pivot 위도.
        /// </summary>
        public double t;

        /// <summary>
        /// 우측 하단 pivot 경도.
        /// </summary>
        public double r;

        /// <summary>
        /// 우측 하단 pivot 위도.
        /// </summary>
        public double b;

        /// <summary>
        /// 회전각 0 ~ 359
        /// </summary>
        public float rot;

        /// <summary>
        /// All corners start at 0,0, so the rectangle is empty until they are set.
        /// </summary>
        public EncRectangle()
        {
            l = 0;
            t = 0;
            r = 0;
            b = 0;
            rot = 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Build(EncLayer layer)
        {
            return BuildNative(layer, ObjType.Rectangle, new double[] { l, t, r, b }, new double[] { rot });
        }
    }
}
