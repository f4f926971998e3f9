using System.Runtime.InteropServices;
using System.Windows;

namespace EnChartPresentation
{
    /// <summary>
    /// A sector has an inner and an outer radius, a start angle and a sweep; radius is documented
    /// as equal to rad_o.
    /// </summary>
    public class EncSector : EncObject
    {
        /// <summary>
        /// Sector 형식.
        /// </summary>
        public SectorObjType sectorType;

        /// <summary>
        /// 바깥 반경 크기 값(= rad_o)
        /// </summary>
        public float radius;

        /// <summary>
        /// Sector 반경 크기 값.
        /// </summary>
        public float rad_i;

        /// <summary>
        /// Sector 반경 크기 값.
        /// </summary>
        public float rad_o;

        /// <summary>
        /// Sector 각도.
        /// </summary>
        public float start;

        /// <summary>
        /// Sector 호각. 회전 LH(왼쪽 방향) RH 오른쪽 방향
        /// </summary>
        public float sweep;

        /// <summary>
        /// 길이값 해석 기준  (SC/RC/M/DEG)
        /// </summary>
        public UnitType unit;

        /// <summary>
        /// Center pivot 경도.
        /// </summary>
        public double longitude;

        /// <summary>
        /// Center pivot 위도.
        /// </summary>
        public double latitude;

        /// <summary>
        /// All radii and angles start at 0, so the default sector has no area.
        /// </summary>
        public EncSector()
        {
            sectorType = SectorObjType.Sector;
            radius = 0;
            rad_i = 0;
            rad_o = 0;
            start = 0;
            sweep = 0;
            unit = UnitType.M;
            longitude = 0;
            latitude = 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Build(EncLayer layer)
        {
            return BuildNative(layer, ObjType.Sector, new double[] { longitude, latitude }, new double[] { (int)sectorType, radius, rad_i, rad_o, start, sweep, (int)unit });
        }
    }
}
