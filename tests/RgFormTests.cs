/*
 * Tests of the due-invoice list window under the German culture, so amounts read like 1.234,50 €.
 * Invoices arrive from the main grid or directly through _RgUebergeben. The tests check the list
 * text, record how the print document pages through it, and drive saving by answering the save
 * dialog from a timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Text;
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

			Ui.Open<RgForm>(main, "rgListeToolStripMenuItem", f => true, f => { text = f._richText.Text; title = f.Text; f.Close(); });
			main.Close();

			// The title counts the invoices: two rows give ": 2".
			Assert.Equal("Fällige Rechnungen: 2", title);
			Assert.Contains("# 0\n\nFirma:\t\tMüller GmbH\nRg.-Nr.:\t\tR-1001\nBetrag:\t\t1.234,50 €\nFällig:\t\t15.01.2027", text);
			Assert.Contains("# 1\n\nFirma:\t\tBäcker KG\nRg.-Nr.:\t\tR-2002\nBetrag:\t\t99,99 €", text);
			// The total sums the amounts: 1234.50 + 99.99 = 1334.49.
			Assert.Contains("Endbetrag:\t1.334,49 €", text);
		}

		[Fact]
		public void AnAmountThatIsNoNumberIsRefusedWithABox()
		{
			Ui.German();
			var main = new Form1();
			main.Show();
			Ui.Get<DataGridView>(main, "dataGridView1").Rows.Add("Müller GmbH", "R-1001", "abc", "15.01.2027");
			bool refused = false, listed = false;
			Ui.OnBox("Fehler in der Anwendung...", () => refused = true);

			// The Open timer is disposed because the list never opens, so it does not keep ticking
			// into later tests.
			Ui.Open<RgForm>(main, "rgListeToolStripMenuItem", f => true, f => { listed = true; f.Close(); }).Dispose();
			main.Close();

			Assert.True(refused);
			Assert.False(listed);
		}

		static RgForm ShownList(int invoices)
		{
			Ui.German();
			var form = new RgForm();
			for (int i = 0; i < invoices; i++)
				form._RgUebergeben("Fällige Rechnungen: ", i, "Firma " + i, "R-" + i, 10 + i, "01.02.2027");
			form.Show();
			return form;
		}

		// The start index of every page and the end, as printDocument1 pages through the list.
		static List<int> PageStarts(RgForm form)
		{
			var doc = Ui.Get<PrintDocument>(form, "printDocument1");
			var starts = new List<int> { 0 };
			// The preview controller renders pages into images instead of sending them to a
			// printer.
			doc.PrintController = new PreviewPrintController();
			// Added after the form's own handler, this reads checkPrint after each page has
			// updated it, which is where the next page starts.
			PrintPageEventHandler record = (s, e) => starts.Add(Ui.Get<int>(form, "checkPrint"));
			doc.PrintPage += record;
			doc.Print();
			doc.PrintPage -= record;
			return starts;
		}

		[Fact]
		public void PrintingPagesThroughTheWholeListAtLineEnds()
		{
			var form = ShownList(60);
			string text = form._richText.Text;

			var first = PageStarts(form);
			var second = PageStarts(form);
			form.Close();

			Assert.True(first.Count > 3, "a long list takes several pages");
			Assert.Equal(text.Length, first[first.Count - 1]);
			for (int i = 1; i < first.Count - 1; i++)
			{
				Assert.True(first[i] > first[i - 1]);
				// Each break falls right after a newline, so no line is split across pages.
				Assert.Equal('\n', text[first[i] - 1]);
			}
			// A second print gives the same breaks, so paging starts over each time.
			Assert.Equal(first, second);

			var shortList = ShownList(2);
			Assert.Equal(new List<int> { 0, shortList._richText.TextLength }, PageStarts(shortList));
			shortList.Close();
		}

		static void AnswerSaveDialog(string fileName)
		{
			// Matches the save dialog by caption and accept button. With null it cancels, so
			// nothing is written.
			Ui.OnOpen(f => f.AcceptButton != null && f.Text == "Save As", f =>
			{
				if (fileName == null)
				{
					f.CancelButton.PerformClick();
					return;
				}
				Ui.Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
				f.AcceptButton.PerformClick();
			});
		}

		[Fact]
		public void SavingWritesTheListWithUmlautsAndTheEuroSign()
		{
			var form = ShownList(1);
			form._RgUebergeben("Fällige Rechnungen: ", 1, "Bäcker & Söhne", "R-9", 5, "03.03.2027");
			string file = Path.Combine(Path.GetTempPath(), "rgliste-" + Guid.NewGuid() + ".txt");
			var save = Ui.Get<Button>(form, "bnt_Speichern");

			AnswerSaveDialog(null);
			save.PerformClick();
			Assert.False(File.Exists(file));

			AnswerSaveDialog(file);
			save.PerformClick();
			form.Close();

			// Comparing the UTF-8 file with the text checks that umlauts and the euro sign survive
			// saving.
			string saved = File.ReadAllText(file, Encoding.UTF8);
			File.Delete(file);
			Assert.Equal(form._richText.Text, saved);
			Assert.Contains("Firma:\t\tBäcker & Söhne", saved);
			Assert.Contains("Betrag:\t\t5,00 €", saved);
		}
	}
}
