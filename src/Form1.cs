/*
 * Main window that lists invoices (company, number, amount, due date) in a grid and whose menu
 * opens five modal dialogs over it. The amount column is typed as double. The due-list handler
 * converts each filled row's cells, hands them to RgForm one at a time, numbered from zero, and
 * only then shows that list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace InvoiceBook
{
	/// <summary>
	/// Hauptfenster: Erfassung der Rechnungen und Aufruf der Dialoge
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem rgListeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem kennwortToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem registrierenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem feedBackToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
		private System.Windows.Forms.DataGridView dataGridView1;

		public Form1()
		{
			// Erforderlich für die Unterstützung des Windows Form-Designers
			InitializeComponent();
		}

		// Codedesigner - Initialisierung
		private void InitializeComponent()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.rgListeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.kennwortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.registrierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.feedBackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			//
			// menuStrip1
			//
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.rgListeToolStripMenuItem,
						this.kennwortToolStripMenuItem,
						this.registrierenToolStripMenuItem,
						this.feedBackToolStripMenuItem,
						this.infoToolStripMenuItem});
			this.menuStrip1.Name = "menuStrip1";
			this.rgListeToolStripMenuItem.Text = "Fällige Rechnungen";
			this.rgListeToolStripMenuItem.Click += new System.EventHandler(this.rgListeToolStripMenuItem_Click);
			this.kennwortToolStripMenuItem.Text = "Kennwort";
			this.kennwortToolStripMenuItem.Click += new System.EventHandler(this.kennwortToolStripMenuItem_Click);
			this.registrierenToolStripMenuItem.Text = "Registrieren";
			this.registrierenToolStripMenuItem.Click += new System.EventHandler(this.registrierenToolStripMenuItem_Click);
			this.feedBackToolStripMenuItem.Text = "FeedBack";
			this.feedBackToolStripMenuItem.Click += new System.EventHandler(this.feedBackToolStripMenuItem_Click);
			this.infoToolStripMenuItem.Text = "Info";
			this.infoToolStripMenuItem.Click += new System.EventHandler(this.infoToolStripMenuItem_Click);
			//
			// dataGridView1
			//
			this.dataGridView1.Columns.Add("Firma", "Firma");
			this.dataGridView1.Columns.Add("RgNr", "Rg.-Nr.");
			this.dataGridView1.Columns.Add("Betrag", "Betrag");
			this.dataGridView1.Columns.Add("Faellig", "Fällig");
			this.dataGridView1.Columns[2].ValueType = typeof(double);
			this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.Name = "dataGridView1";
			//
			// Form1
			//
			this.ClientSize = new System.Drawing.Size(640, 400);
			this.Controls.Add(this.dataGridView1);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Verbindlichkeiten...";
			this.menuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		// Übergibt jede Zeile (nummeriert ab Null) an die Liste der fälligen Rechnungen
		private void rgListeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			RgForm _rgForm = new RgForm();
			int _number = 0;
			try
			{
				foreach (DataGridViewRow _row in dataGridView1.Rows)
				{
					// The grid's trailing empty input row is skipped, so it takes no number.
					if (!_row.IsNewRow)
					{
						_rgForm._RgUebergeben("Fällige Rechnungen: ", _number++, Convert.ToString(_row.Cells[0].Value),
							Convert.ToString(_row.Cells[1].Value), Convert.ToDouble(_row.Cells[2].Value), Convert.ToString(_row.Cells[3].Value));
					}
				}
				_rgForm.ShowDialog(this);
			}
			catch (FormatException _ex)
			{
				MessageBox.Show("Bitte prüfen Sie die Beträge.\n" + _ex.Message, "Fehler in der Anwendung...",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void kennwortToolStripMenuItem_Click(object sender, EventArgs e)
		{
			new CodeChanging().ShowDialog(this);
		}

		private void registrierenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			new RegEditForm().ShowDialog(this);
		}

		private void feedBackToolStripMenuItem_Click(object sender, EventArgs e)
		{
			new FeedBack().ShowDialog(this);
		}

		private void infoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			new FormInfo().ShowDialog(this);
		}
	}
}
