// Stand-in for the outside control RichTextBoxPrintCtrl, which no package registry serves
// (on Windows it printed through the native rich edit control). It is a RichTextBox with
// only the member RgForm calls: Print lays the text out in the page's margins with GDI+.
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace RichTextBoxPrintCtrl
{
	public class RichTextBoxPrintCtrl : RichTextBox
	{
		/// <summary>
		/// Druckt die Zeichen ab charFrom bis charTo, soweit sie in e.MarginBounds passen.
		/// </summary>
		/// <returns>Index des ersten Zeichens, das nicht mehr auf die Seite passte</returns>
		public int Print(int charFrom, int charTo, PrintPageEventArgs e)
		{
			string text = Text.Substring(charFrom, charTo - charFrom);
			using (StringFormat format = new StringFormat(StringFormatFlags.LineLimit))
			using (Brush brush = new SolidBrush(ForeColor))
			{
				format.SetTabStops(0, new float[] { 50 });
				int chars, lines;
				e.Graphics.MeasureString(text, Font, e.MarginBounds.Size, format, out chars, out lines);
				e.Graphics.DrawString(text.Substring(0, chars), Font, brush, e.MarginBounds, format);
				return charFrom + chars;
			}
		}
	}
}
