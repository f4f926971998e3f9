using System.Runtime.InteropServices;
using System;
using System.Windows.Media;

namespace EnChartPresentation
{
    public class EncText : EncObject
    {
        /// <summary>
        /// 문자열
        /// </summary>
        public string text;

        /// <summary>
        /// 문자열 색상
        /// </summary>
        public Color textColor;

        /// <summary>
        /// 문자열 코드페이지 (default: utf-8)
        /// </summary>
        public TextEncoding encoding;

        /// <summary>
        /// 문자열 객체 위치 정보
        /// </summary>
        public TextPosition position;

        /// <summary>
        /// 폰트 크기 (default 적용폰트 굵기의 font size값.)
        /// </summary>
        public Int32 size;

        /// <summary>
        /// 객체 위치 경도 (pivot)
        /// </summary>
        public double longitude;

        /// <summary>
        /// 객체 위치 위도
        /// </summary>
        public double latitude;

        /// <summary>
        /// 문자열 배경에 색상 채우기 유무 (default false)
        /// </summary>
        public bool isBackground;

        /// <summary>
        /// A size of 0 means the font size of the applied font is used; the background is off by
        /// default.
        /// </summary>
        public EncText()
        {
            text = "";
            textColor = Colors.Black;
            encoding = TextEncoding.utf8;
            position = TextPosition.Middle;
            size = 0;
            longitude = 0;
            latitude = 0;
            isBackground = false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Build(EncLayer layer)
        {
            return BuildNative(layer, ObjType.Text, new double[] { longitude, latitude }, new double[] { InteropHelpers.ColorToInt(textColor), (int)encoding, (int)position, size, isBackground ? 1 : 0 }, text);
        }
    }
}
