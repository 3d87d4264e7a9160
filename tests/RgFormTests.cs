using System;
using System.Windows.Forms;
using Xunit;

namespace InvoiceBook.Tests
{
	public class RgFormTests
	{
		[Fact]
		public void MainWindowHandsEveryRowToTheDueInvoiceList()
		{
			Ui.German();
			var main = new Form1();
			main.Show();
			var grid = Ui.Get<DataGridView>(main, "dataGridView1");
			grid.Rows.Add("Müller GmbH", "R-1001", 1234.5, "15.01.2027");
			grid.Rows.Add("Bäcker KG", "R-2002", 99.99, "20.01.2027");
			string text = null, title = null;
			Ui.OnOpen(f => f is RgForm, f => { text = ((RgForm)f)._richText.Text; title = f.Text; f.Close(); });

			Ui.Get<ToolStripMenuItem>(main, "rgListeToolStripMenuItem").PerformClick();
			main.Close();

			Assert.Equal("Fällige Rechnungen: 2", title);
			Assert.Contains("# 0\n\nFirma:\t\tMüller GmbH\nRg.-Nr.:\t\tR-1001\nBetrag:\t\t1.234,50 €\nFällig:\t\t15.01.2027", text);
			Assert.Contains("# 1\n\nFirma:\t\tBäcker KG\nRg.-Nr.:\t\tR-2002\nBetrag:\t\t99,99 €", text);
			Assert.Contains("Endbetrag:\t\t1.334,49 €", text);
		}
	}
}
