/*
 * Shows a list of due invoices in a print-capable rich text box and lets the user print, preview,
 * set up the page, save it as UTF-8 text, open help or close the form. A caller passes each
 * invoice through _RgUebergeben before the form is shown. Those calls append text and add to a
 * running total, and Load appends that total once. Buttons and context-menu items share the same
 * handlers. Print, preview and page setup all act on the single printDocument1, whose BeginPrint
 * and PrintPage handlers share the checkPrint position to split the text into pages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using RichTextBoxPrintCtrl;

namespace InvoiceBook
{
	/// <summary>
	/// Schnittstellenklasse fuer die Rg Assistenten
	/// </summary>
	public partial class RgForm : Form
	{
		#region  Designer generierter Code
		/// <summary>
		/// Each button is wired to the same handler as its matching context-menu item, so both
		/// paths behave alike. KeyPreview lets the form see F1 before the focused control does. The
		/// rich text box is not built here; the constructor creates it afterwards and Load places
		/// it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RgForm));
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.druckenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.seitenansichtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.seiteEinrichtenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.speichernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.beendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
			this.bnt_Drucken = new System.Windows.Forms.Button();
			this.bnt_Seitenansicht = new System.Windows.Forms.Button();
			this.bnt_Einrichten = new System.Windows.Forms.Button();
			this.bnt_Speichern = new System.Windows.Forms.Button();
			this.bnt_Abbrechen = new System.Windows.Forms.Button();
			this.bnt_Hilfe = new System.Windows.Forms.Button();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.druckenToolStripMenuItem,
            this.seitenansichtToolStripMenuItem,
            this.seiteEinrichtenToolStripMenuItem,
            this.toolStripSeparator2,
            this.speichernToolStripMenuItem,
            this.toolStripSeparator1,
            this.beendenToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(156, 148);
			// 
			// druckenToolStripMenuItem
			// 
			this.druckenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("druckenToolStripMenuItem.Image")));
			this.druckenToolStripMenuItem.Name = "druckenToolStripMenuItem";
			this.druckenToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
			this.druckenToolStripMenuItem.Text = "Drucken";
			this.druckenToolStripMenuItem.Click += new EventHandler(this.druckenToolStripMenuItem_Click);
			// 
			// seitenansichtToolStripMenuItem
			// 
			this.seitenansichtToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("seitenansichtToolStripMenuItem.Image")));
			this.seitenansichtToolStripMenuItem.Name = "seitenansichtToolStripMenuItem";
			this.seitenansichtToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
			this.seitenansichtToolStripMenuItem.Text = "Seitenansicht";
			this.seitenansichtToolStripMenuItem.Click += new EventHandler(this.seitenansichtToolStripMenuItem_Click);
			// 
			// seiteEinrichtenToolStripMenuItem
			// 
			this.seiteEinrichtenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("seiteEinrichtenToolStripMenuItem.Image")));
			this.seiteEinrichtenToolStripMenuItem.Name = "seiteEinrichtenToolStripMenuItem";
			this.seiteEinrichtenToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
			this.seiteEinrichtenToolStripMenuItem.Text = "Seite einrichten";
			this.seiteEinrichtenToolStripMenuItem.Click += new EventHandler(this.seiteEinrichtenToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(152, 6);
			// 
			// speichernToolStripMenuItem
			// 
			this.speichernToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("speichernToolStripMenuItem.Image")));
			this.speichernToolStripMenuItem.Name = "speichernToolStripMenuItem";
			this.speichernToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
			this.speichernToolStripMenuItem.Text = "Speichern";
			this.speichernToolStripMenuItem.Click += new EventHandler(this.speichernToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(152, 6);
			// 
			// beendenToolStripMenuItem
			// 
			this.beendenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("beendenToolStripMenuItem.Image")));
			this.beendenToolStripMenuItem.Name = "beendenToolStripMenuItem";
			this.beendenToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
			this.beendenToolStripMenuItem.Text = "Beenden";
			this.beendenToolStripMenuItem.Click += new EventHandler(this.beendenToolStripMenuItem_Click);

			this.printDialog1.Document = this.printDocument1;
			this.printDialog1.UseEXDialog = true;
			// 
			// printDocument1
			//
			
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
			// 
			// printPreviewDialog1
			// 
			this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog1.Document = this.printDocument1;
			this.printPreviewDialog1.Enabled = true;
			this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			this.printPreviewDialog1.Visible = false;

			this.pageSetupDialog1.Document = this.printDocument1;

			// 
			// bnt_Drucken
			// 
			this.bnt_Drucken.Image = ((System.Drawing.Image)(resources.GetObject("bnt_Drucken.Image")));
			this.bnt_Drucken.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.bnt_Drucken.Location = new System.Drawing.Point(709, 43);
			this.bnt_Drucken.Name = "bnt_Drucken";
			this.bnt_Drucken.Size = new System.Drawing.Size(92, 47);
			this.bnt_Drucken.TabIndex = 5;
			this.bnt_Drucken.Text = "Drucken";
			this.bnt_Drucken.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.bnt_Drucken.UseVisualStyleBackColor = true;
			this.bnt_Drucken.Click += new System.EventHandler(this.druckenToolStripMenuItem_Click);
			// 
			// bnt_Seitenansicht
			// 
			this.bnt_Seitenansicht.Image = ((System.Drawing.Image)(resources.GetObject("bnt_Seitenansicht.Image")));
			this.bnt_Seitenansicht.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.bnt_Seitenansicht.Location = new System.Drawing.Point(709, 96);
			this.bnt_Seitenansicht.Name = "bnt_Seitenansicht";
			this.bnt_Seitenansicht.Size = new System.Drawing.Size(92, 47);
			this.bnt_Seitenansicht.TabIndex = 6;
			this.bnt_Seitenansicht.Text = "Seitenansicht";
			this.bnt_Seitenansicht.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.bnt_Seitenansicht.UseVisualStyleBackColor = true;
			this.bnt_Seitenansicht.Click += new System.EventHandler(this.seitenansichtToolStripMenuItem_Click);
			// 
			// bnt_Einrichten
			// 
			this.bnt_Einrichten.Image = ((System.Drawing.Image)(resources.GetObject("bnt_Einrichten.Image")));
			this.bnt_Einrichten.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.bnt_Einrichten.Location = new System.Drawing.Point(709, 149);
			this.bnt_Einrichten.Name = "bnt_Einrichten";
			this.bnt_Einrichten.Size = new System.Drawing.Size(92, 47);
			this.bnt_Einrichten.TabIndex = 7;
			this.bnt_Einrichten.Text = "Seite einrichten";
			this.bnt_Einrichten.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.bnt_Einrichten.UseVisualStyleBackColor = true;
			this.bnt_Einrichten.Click += new System.EventHandler(this.seiteEinrichtenToolStripMenuItem_Click);
			// 
			// bnt_Speichern
			// 
			this.bnt_Speichern.Image = ((System.Drawing.Image)(resources.GetObject("bnt_Speichern.Image")));
			this.bnt_Speichern.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.bnt_Speichern.Location = new System.Drawing.Point(709, 202);
			this.bnt_Speichern.Name = "bnt_Speichern";
			this.bnt_Speichern.Size = new System.Drawing.Size(92, 47);
			this.bnt_Speichern.TabIndex = 8;
			this.bnt_Speichern.Text = "Speichern";
			this.bnt_Speichern.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.bnt_Speichern.UseVisualStyleBackColor = true;
			this.bnt_Speichern.Click += new System.EventHandler(this.speichernToolStripMenuItem_Click);
			// 
			// bnt_Abbrechen
			// 
			this.bnt_Abbrechen.Image = ((System.Drawing.Image)(resources.GetObject("bnt_Abbrechen.Image")));
			this.bnt_Abbrechen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.bnt_Abbrechen.Location = new System.Drawing.Point(709, 308);
			this.bnt_Abbrechen.Name = "bnt_Abbrechen";
			this.bnt_Abbrechen.Size = new System.Drawing.Size(92, 47);
			this.bnt_Abbrechen.TabIndex = 9;
			this.bnt_Abbrechen.Text = "Beenden";
			this.bnt_Abbrechen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.bnt_Abbrechen.UseVisualStyleBackColor = true;
			this.bnt_Abbrechen.Click += new System.EventHandler(this.beendenToolStripMenuItem_Click);
			// 
			// bnt_Hilfe
			// 
			this.bnt_Hilfe.Image = ((System.Drawing.Image)(resources.GetObject("bnt_Hilfe.Image")));
			this.bnt_Hilfe.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.bnt_Hilfe.Location = new System.Drawing.Point(709, 255);
			this.bnt_Hilfe.Name = "bnt_Hilfe";
			this.bnt_Hilfe.Size = new System.Drawing.Size(92, 47);
			this.bnt_Hilfe.TabIndex = 10;
			this.bnt_Hilfe.Text = "Hilfe";
			this.bnt_Hilfe.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.bnt_Hilfe.UseVisualStyleBackColor = true;
			this.bnt_Hilfe.Click += new System.EventHandler(this.bnt_Hilfe_Click);

			//
			// RgForm
			//
			
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(813, 568);
			this.Controls.Add(this.bnt_Hilfe);
			this.Controls.Add(this.bnt_Seitenansicht);
			this.Controls.Add(this.bnt_Abbrechen);
			this.Controls.Add(this.bnt_Speichern);
			this.Controls.Add(this.bnt_Drucken);
			this.Controls.Add(this.bnt_Einrichten);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RgForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Fällige Rechnungen:";
			this.Load += new System.EventHandler(this.RgForm_Load);
			this.KeyDown += new KeyEventHandler(this.RgForm_KeyDown);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Implementierung des IDisposable Interfaces
		/// <summary> 
		/// Gibt alle von diesem Formular verwendeten Ressourcen frei.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// When disposing, the components container (which owns the context menu) is freed
			// first. The finally block makes sure base.Dispose still runs if that throws.
			if(disposing)
			{
				try
				{
					#region Designer generierter Code freigeben
					if(components != null)
						components.Dispose();
					#endregion
				}
				finally
				{
					base.Dispose(true);	// wichtig!
				}
			}
			else
			{
				base.Dispose(false);// wichtig!
			}
		}
		#endregion

		#region Eigene Deklarationen
		private System.Windows.Forms.Button bnt_Drucken;
		private System.Windows.Forms.Button bnt_Seitenansicht;
		private System.Windows.Forms.Button bnt_Einrichten;
		private System.Windows.Forms.Button bnt_Speichern;
		private System.Windows.Forms.Button bnt_Abbrechen;
		private System.Windows.Forms.Button bnt_Hilfe;

		///<value>
		///member variable
		///</value>
		public RichTextBoxPrintCtrl.RichTextBoxPrintCtrl _richText;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem druckenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem speichernToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem beendenToolStripMenuItem;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog1;

		/// <summary>
		/// Character index where the next printed page starts; BeginPrint resets it to 0 and each
		/// PrintPage call moves it forward.
		/// </summary>
		private	int checkPrint;

		/// <summary>
		/// Running sum of every amount passed to _RgUebergeben, written into the text once in Load.
		/// </summary>
		private double _Endbetrag;
		/// <summary>
		/// The screen colours (_backGrund, _foreGrund) are restored after printing; the print
		/// colours (_backDruck, _foreDruck) are applied only while a page is rendered.
		/// </summary>
		private Color _backGrund;
		private Color _foreGrund;
		private Color _backDruck;
		private Color _foreDruck;
		private System.Windows.Forms.ToolStripMenuItem seitenansichtToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem seiteEinrichtenToolStripMenuItem;
		private System.ComponentModel.IContainer components;//anstatt Microsoft.VisualC.CppComponent
		#endregion

		/// <summary>
		/// Konstruktor
		/// </summary>
		public RgForm()
		{
		
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Created after InitializeComponent and only added to Controls in Load, so its
			// position, size and context menu are set there.
			_richText = new RichTextBoxPrintCtrl.RichTextBoxPrintCtrl();
			checkPrint=0;
			_Endbetrag = 0;
			
			_backGrund = SystemColors.Control;
			_foreGrund = Color.Black;
			_backDruck = Color.White;
			_foreDruck = Color.Black;


		}




		/// <summary>
		/// Übernahme den Liste der fälligen Rechnungen in die Richtextbox
		/// </summary>
		///	<param name="_windowText">Titel der Liste</param>
		///	<param name="_number">Nummerierung (beginnend bei Null)</param>
		///	<param name="_firma">Bezahlung für Firma</param>
		///	<param name="_rgNummer">Rechnungsnummer</param>
		///	<param name="_summe">Rechnungssumme in &euro;</param>
		///	<param name="_faellig">fällig am</param>
		public void _RgUebergeben(string _windowText, int _number, string _firma, string _rgNummer,
			double _summe, string _faellig)
		{
			string _temp = String.Empty;

			// Entries are appended in call order; the amount uses the current culture's currency
			// format. Example: two calls with 10 and 5.5 leave _Endbetrag at 15.5, and a last
			// _number of 1 gives a title ending in 2.
			_temp = "\n\n# " + _number + "\n\nFirma:\t\t"+ _firma +
				"\nRg.-Nr.:\t\t"+ _rgNummer +"\nBetrag:\t\t"+  String.Format("{0:C}", _summe) +
				"\nFällig:\t\t"+ _faellig+ "\n\n___________________________________________\n\n"; 
			
			// The entry is appended as plain text.
			_richText.Text += _temp;
			//Endsumme ist (aktuelle Rg-Summe)+(bisherige Rg-Summe)
			_Endbetrag = _summe + _Endbetrag;
			
			// Die Nummerierung beginnt bei Null: der Titel zeigt die Anzahl der Rechnungen.
			this.Text = _windowText + (_number + 1);
			
		}



		#region RgForm Formular-Ereignisse
		/// <summary>
		/// Richtextbox links neben den Buttons anzeigen und die Endsumme anfügen
		/// </summary>
		/// <param name="sender">any object</param>
		/// <param name="e">EventArgs</param>
		private void RgForm_Load(object sender, EventArgs e)
		{
			// Load runs on first display, so the total covers only invoices passed before the form
			// is shown.
			_richText.Location = new Point(12, 43);
			_richText.Size = new Size(685, 513);
			_richText.ContextMenuStrip = contextMenuStrip1;
			_richText.Text += "\nEndbetrag:\t" + String.Format("{0:C}", _Endbetrag) + "\n";
			this.Controls.Add(_richText);
		}

		/// <summary>
		/// Tastatauraktion
		/// </summary>
		/// <param name="sender">any object</param>
		/// <param name="e">KeyEventArgs</param>
		private void RgForm_KeyDown(object sender, KeyEventArgs e)
		{
			// Works while any child control has focus because KeyPreview is set.
			if(e.KeyCode == Keys.F1)
			{
				this.bnt_Hilfe_Click(sender, e);
			}
		}
		
		#endregion

		#region ContextMenu-Ereignisse
		/// <summary>
		/// Beenden 
		/// </summary>
		/// <param name="sender">any object</param>
		/// <param name="e">EventArgs</param>
		/// <remarks>Button beendenToolStripMenuItem_Click</remarks>
		private void beendenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Closing through Close lets Dispose release the components.
			this.Close();
		}




		/// <summary>
		/// Dialogfenster Speichern - die Liste wird als Text (UTF-8) gespeichert.
		/// </summary>
		/// <param name="sender">any object</param>
		/// <param name="e">EventArgs</param>
		private void speichernToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				SaveFileDialog _saveDialog = new SaveFileDialog();
				_saveDialog.Filter = "Textdatei (*.txt)|*.txt|Alle Dateien (*.*)|*.*";
				_saveDialog.FileName = "Rechnungsliste.txt";
				if (_saveDialog.ShowDialog() == DialogResult.OK)
				{
					// Writes exactly the visible text, including the total line, in UTF-8 with a
					// byte-order mark. Errors such as a denied path are shown as a warning, and
					// the list is left unchanged.
					System.IO.File.WriteAllText(_saveDialog.FileName, _richText.Text, Encoding.UTF8);
				}
			}
			catch(Exception _ex)
			{
				MessageBox.Show(_ex.Message,
					"Fehler beim Speichern...",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}



		/// <summary>
		/// Dialogfenster Drucken - das Dokument wird für den Drucker formatiert.
		/// </summary>
		/// <param name="sender">any object</param>
		/// <param name="e">EventArgs</param>
		/// <remarks>Button druckenToolStripMenuItem_Click</remarks>
		private void druckenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				
				// Nothing happens unless the user confirms the dialog. The print colours are set
				// before printing and restored in finally even if Print throws. The outer catch
				// then reports the error.
				if (printDialog1.ShowDialog() == DialogResult.OK)
				{
					
					//Erstelle eine druckfreundliche Hintergrund-Einstellung ...
					this._richText.BackColor = this._backDruck;
					this._richText.ForeColor = this._foreDruck;
					//Druck-Vorgang starten (eigener Controller: Mono behält sonst den der Seitenansicht)
					printDocument1.PrintController = new System.Drawing.Printing.StandardPrintController();
					try
					{
						printDocument1.Print();
					}
					finally
					{
						//Rückführung auf die Grundeinstellungen 
						this._richText.BackColor = this._backGrund;
						this._richText.ForeColor = this._foreGrund;
					}
				}
			}
			catch(Exception _ex)
			{
				MessageBox.Show(_ex.Message,
				"Fehler beim setzen der Einstellungen...",
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}



		
		/// <summary>
		/// Dialogfenster Seitenansicht - das Dokument wird für den Drucker formatiert.
		/// </summary>
		/// <param name="sender">any object</param>
		/// <param name="e">EventArgs</param>
		private void seitenansichtToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				
				//... Dialog-Parameter setzen ...
				printPreviewDialog1.Text = "Vorschau - Rechnungsliste";
				// The preview renders by running the same BeginPrint and PrintPage handlers, so it
				// paginates exactly like a real print.
				printPreviewDialog1.WindowState = FormWindowState.Normal;
				printPreviewDialog1.StartPosition = FormStartPosition.CenterParent;
				//... Probelauf starten ...
				printPreviewDialog1.ShowDialog();
		
			}
			catch(Exception _ex)
			{
				MessageBox.Show(_ex.Message,
					"Fehler beim setzen der Einstellungen...",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}



		/// <summary>
		/// Dialogfenster Seite einrichten
		/// </summary>
		/// <param name="sender">any object</param>
		/// <param name="e">EventArgs</param>
		private void seiteEinrichtenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				 // The dialog edits the page settings of printDocument1 directly, so its result
				 // need not be checked. Later prints and previews pick up the change.
				 pageSetupDialog1.ShowDialog();
			}
			catch(Exception _ex)
			{
				MessageBox.Show(_ex.Message,
					"Fehler beim setzen der Einstellungen...",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#endregion
			
		#region RgListen-Ereignisse
		/// <summary>
		/// Anzeige des Hilfe-Formulars
		/// </summary>
		/// <param name="sender">any object</param>
		/// <param name="e">EventArgs</param>
		private void bnt_Hilfe_Click(object sender, EventArgs e)
		{
			
			FrmHelp _help = null;
			ResourceManager _ResManager=null;
			try
			{
				// Help text is read from the entry assembly's resources under "rgListe". A missing
				// resource or help error lands in the catch and is shown as an error.
				_ResManager = new ResourceManager("InvoiceBook.MyRes", Assembly.GetEntryAssembly());
				_help = new FrmHelp();
				_help._hlpTextTwo(_ResManager.GetString("rgListe"), 1, 5 );
				_help.ShowDialog();
				_help.Dispose();

			}
			catch(Exception _ex)
			{
				MessageBox.Show(_ex.Message,
					"Fehler in der Anwendung...",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region  Dokument-Formatierung

		/// <summary>
		/// ***** Der Ereignishandler für die PrintPage-Ereignisse *****
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			try
			{
				this._richText.BackColor = this._backDruck;
				this._richText.ForeColor = this._foreDruck;
				// The return value is used as the start index for the next page. Example: with
				// 3000 characters and 1800 fitting on page one, checkPrint becomes 1800. Because
				// 1800 < 3000, another page is requested, which starts at 1800. When the return
				// reaches 3000, printing stops.
				checkPrint = _richText.Print(checkPrint, _richText.TextLength, e);
				
				//den RichtextBox auf eine mögliche neue Seite schicken
				if(checkPrint < _richText.TextLength)
				{
					e.HasMorePages = true;
				}
				else
				{
					e.HasMorePages = false;
				}
				// The colours are restored after every page. If an exception occurs, the message
				// box shows it and HasMorePages keeps its default of false, so the job ends.
				this._richText.BackColor = this._backGrund;
				this._richText.ForeColor = this._foreGrund;

			}
			catch(Exception _ex)
			{
				MessageBox.Show(_ex.Message,
					"Fehler beim setzen der Einstellungen...",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

		}




		/// <summary>
		/// Startet die Datensammlung des Textelement. Verhindert einen zu frühzeitigen
		/// Cursor-Positionswechsel.
		/// </summary>
		/// <param name="sender">any object</param>
		/// <param name="e">PrintEventArgs</param>
		private void printDocument1_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// Without this reset, a second print or preview would start where the previous run
			// ended and produce empty output.
			checkPrint = 0;
		}



		#endregion  Dokument-Formatierung



		
	


	}

}
