using System.Text;
using System.Windows.Media;

namespace EnChartPresentation
{
	public class EncShape : EncObject
	{
		public EncShape()
		{
			// The file name encoding follows the system default code page, while the attribute
			// text defaults to UTF-8.
			this.FileNameEncoding = System.Text.Encoding.Default;
			this.FileName = "";
			this.ESPGCode = null;
			// -1 means no attribute field is chosen for names.
			this.NameField = -1;
			this.Encoding = TextEncoding.utf8;
			this.LongLatFlags = 0;
			this.TextColor = Colors.Black;
			this.IsBackground = false;
			// This sets the IsShow field declared here, which hides the base IsShow property.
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
	}
}
