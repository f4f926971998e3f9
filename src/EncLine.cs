using System.Runtime.InteropServices;

namespace EnChartPresentation
{
    public class EncLine : EncObject
    {
        /// <summary>
        /// 시작 경도.
        /// </summary>
        public double slon;

        /// <summary>
        /// 시작 위도.
        /// </summary>
        public double slat;

        /// <summary>
        /// 끝 경도.
        /// </summary>
        public double elon;

        /// <summary>
        /// 끝 위도.
        /// </summary>
        public double elat;

        /// <summary>
        /// 길이값 해석 기준 (SC/RC/M/DEG)
        /// </summary>
        public UnitType unit;

        /// <summary>
        /// 라인의 모양이 ‘굵기 있는 선’.
        /// </summary>
        public bool isArrowLine;

        /// <summary>
        /// 라인의 모양이 ‘굵기 있는 선’.
        /// </summary>
        public bool isArrow;

        /// <summary>
        /// 진행 방향이 표시되는 라인  (endArrow, startArrow 동작 시작..)
        /// </summary>
        public bool startArrow;

        /// <summary>
        /// 진행 방향이 표시되는 라인  (endArrow, startArrow 동작 시작..)
        /// </summary>
        public bool goalArrow;

        /// <summary>
        /// Arrow Head Size.(10 ~ 36)
        /// </summary>
        public float arrowHeadSize;

        /// <summary>
        /// The default arrow head size of 8 is below the documented range of 10 to 36.
        /// </summary>
        public EncLine()
        {
            slon = 0;
            slat = 0;
            elon = 0;
            elat = 0;
            unit = UnitType.M;
            isArrowLine = false;
            isArrow = false;
            startArrow = false;
            goalArrow = false;
            arrowHeadSize = 8.0f;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Build(EncLayer layer)
        {
            return BuildNative(layer, ObjType.Line, new double[] { slon, slat, elon, elat }, new double[] { (int)unit, isArrowLine ? 1 : 0, isArrow ? 1 : 0, startArrow ? 1 : 0, goalArrow ? 1 : 0, arrowHeadSize });
        }
    }
}
