using System.Runtime.InteropServices;

namespace EnChartPresentation
{
    public class EncTrack : EncObject
    {
        /// <summary>
        /// Track 심볼 파일명 (ex. track01.bmp or track05.psb) NoTrackSymbol일때 기본 심볼 적용.
        /// </summary>
        public string symbol;

        /// <summary>
        /// Track 경도 (init/update 동시 적용.)
        /// </summary>
        public double lon;

        /// <summary>
        /// Track 위도 (init/update 동시 적용.)
        /// </summary>
        public double lat;

        /// <summary>
        /// Track 객체 유형. 동일 Layer에 다수의 Track이 있을때 어떤 Track인지 식별.
        /// </summary>
        public TrackType trackType;

        /// <summary>
        /// Track 객체 속력 (update)
        /// </summary>
        public float speed;

        /// <summary>
        /// Track 객체 침로 (update)
        /// </summary>
        public float course;

        /// <summary>
        /// Track 객체 선수방향 (update)
        /// </summary>
        public float heading;

        /// <summary>
        /// Track 객체 심볼 크기 조정.(cx = cy) 0이면 셋팅하지 않음.
        /// </summary>
        public int cx;

        /// <summary>
        /// Track 객체 심볼 크기 조정. (cx = cy) 0이면 셋팅하지 않음.
        /// </summary>
        public int cy;

        /// <summary>
        /// Defaults place a new track at longitude 127, latitude 34 as a surface track, with no
        /// motion.
        /// </summary>
        public EncTrack()
        {
            // An empty symbol name is the default.
            symbol = "";
            lon = 127;
            lat = 34;
            trackType = TrackType.Surface;
            speed = 0;
            course = 0;
            heading = 0;
            // Symbol size starts at -1, not 0, so it is neither a size nor the "not set" value 0
            // described above.
            cx = -1;
            cy = -1;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Build(EncLayer layer)
        {
            return BuildNative(layer, ObjType.Track, new double[] { lon, lat }, new double[] { (int)trackType, speed, course, heading, cx, cy }, symbol);
        }
    };
}
