using System.Runtime.InteropServices;
using System;
using System.Windows.Media;

namespace EnChartPresentation
{
    public class EncLabel : EncObject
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
        /// UTF8 Hangul Index 값 (default 0)
        /// </summary>
        public Int32 index;

        /// <summary>
        /// 폰트 크기 (default 적용폰트 굵기의 font size값.)
        /// </summary>
        public Int32 size;

        /// <summary>
        /// A size of 0 means the font size of the applied font is used.
        /// </summary>
        public EncLabel()
        {
            text = "";
            textColor = Colors.Black;
            encoding = TextEncoding.utf8;
            position = TextPosition.Middle;
            index = 0;
            size = 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Build(EncLayer layer)
        {
            return BuildNative(layer, ObjType.Label, null, new double[] { InteropHelpers.ColorToInt(textColor), (int)encoding, (int)position, index, size }, text);
        }
    }
}
