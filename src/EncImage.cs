using System.Runtime.InteropServices;

namespace EnChartPresentation
{
    public class EncImage : EncObject
    {
        /// <summary>
        /// 아이콘 파일.
        /// </summary>
        public string image;

        /// <summary>
        /// 아이콘 표시 사이즈 (cx = cy) 0이면 확대 축소 하지 않음.
        /// </summary>
        public int cx;

        /// <summary>
        /// 아이콘 표시 사이즈 (cx = cy) 0이면 확대 축소 하지 않음.
        /// </summary>
        public int cy;

        /// <summary>
        /// 아이콘 위치 (Marker 참조)
        /// </summary>
        public double longitude;

        public double latitude;

        /// <summary>
        /// Size starts at -1, which differs from 0, the value documented to mean no scaling.
        /// </summary>
        public EncImage()
        {
            image = "";
            cx = -1;
            cy = -1;
            longitude = 0;
            latitude = 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Build(EncLayer layer)
        {
            return BuildNative(layer, ObjType.Image, new double[] { longitude, latitude }, new double[] { cx, cy }, image);
        }
    }
}
