// Stand-in for the outside control RichTextBoxPrintCtrl, which no package registry serves
// (on Windows it printed through the native rich edit control). It is a RichTextBox with
// only the member RgForm calls: Print draws the text line by line in the page's margins
// with GDI+, so that what it counts as printed is what it draws.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace RichTextBoxPrintCtrl
{
	public class RichTextBoxPrintCtrl : RichTextBox
	{
		/// <summary>
		/// Druckt die Zeilen ab charFrom bis charTo, soweit sie in e.MarginBounds passen.
		/// </summary>
		/// <returns>Index des ersten Zeichens, das nicht mehr auf die Seite passte</returns>
		public int Print(int charFrom, int charTo, PrintPageEventArgs e)
		{
			// Mono's printer graphics place and size text as if a display unit (1/100 inch) were
			// a point (1/72 inch); the text is scaled back here. Lines are not wrapped.
			float scale = Type.GetType("Mono.Runtime") != null && e.Graphics.DpiY != 96 ? 0.72f : 1f;
			float left = e.MarginBounds.Left * scale, top = e.MarginBounds.Top * scale, bottom = e.MarginBounds.Bottom * scale;
			float y = top;
			using (Font font = new Font(Font.FontFamily, Font.Size * scale, Font.Style))
			using (StringFormat format = new StringFormat())
			using (Brush brush = new SolidBrush(ForeColor))
			{
				format.SetTabStops(0, new float[] { 50 * scale });
				while (charFrom < charTo)
				{
					int end = Text.IndexOf('\n', charFrom, charTo - charFrom);
					int next = end < 0 ? charTo : end + 1;
					string line = Text.Substring(charFrom, next - charFrom).TrimEnd('\n');
					float height = e.Graphics.MeasureString(line + " ", font, PointF.Empty, format).Height;
					if (y + height > bottom && y > top)
						break;
					e.Graphics.DrawString(line, font, brush, left, y, format);
					y += height;
					charFrom = next;
				}
			}
			return charFrom;
		}
	}
}
