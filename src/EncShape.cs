/*
 * Shape the engine loads from a file. Build sends no points, sends the file-name code page,
 * NameField, text encoding, LongLatFlags, packed TextColor and the background flag as 1 or 0 as
 * values, and passes FileName and ESPGCode as the two texts.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Media;

namespace EnChartPresentation
{
	public class EncShape : EncObject
	{
		public EncShape()
		{
			// Encoding.Default depends on the runtime and system settings, so the code page sent
			// can differ between machines.
			this.FileNameEncoding = System.Text.Encoding.Default;
			this.FileName = "";
			this.ESPGCode = null;
			this.NameField = -1;
			this.Encoding = TextEncoding.utf8;
			this.LongLatFlags = 0;
			this.TextColor = Colors.Black;
			this.IsBackground = false;
			this.IsShow = true;
		}

		public Encoding FileNameEncoding;

		public string FileName;

		public string ESPGCode;

		public int NameField;

		public TextEncoding Encoding;

		public short LongLatFlags;

		public Color TextColor;

		public bool IsBackground;

		public bool IsShow;

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Build(EncLayer layer)
		{
			// The engine is handed the base IsShow, which this class's own IsShow field hides.
			base.IsShow = this.IsShow;
			return this.BuildNative(layer, ObjType.Shape, null, new double[] { this.FileNameEncoding.CodePage, this.NameField, (int)this.Encoding, this.LongLatFlags, InteropHelpers.ColorToInt(this.TextColor), this.IsBackground ? 1 : 0 }, this.FileName, this.ESPGCode);
		}
	}
}
