/*
 * Shows a fixed dialog that collects feedback and mails it over SMTP, fading itself in and out
 * with timer1. Load builds six numbered grade buttons inside gB_Noten, and the four upper radio
 * buttons save their caption as the mail subject. The send button puts the checked grade, the
 * chosen action, the typed message and the machine, user and domain names into a plain-text body
 * and sends it asynchronously. Every close goes through the timer: FeedBack_FormClosing cancels it
 * while the form is visible, the fade-out runs, and Close is called again at zero opacity.
 */
using System;
using System.Net;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Mail;

namespace InvoiceBook
{
	/// <summary>
	/// Zusammenfassung für FeedBack.
	/// </summary>
	public class FeedBack : System.Windows.Forms.Form
	{
		#region "Private Variablen / Methoden"
		
		// Variablen
		private string				_infoText, _note;
		/// <summary>
		/// Stepped by timer1_Tick in 0.1 steps and copied into Opacity each tick; a value beyond
		/// 1.0 is never copied into the form.
		/// </summary>
		private double				_opacity;
		/// <summary>
		/// False while the timer fades the form in; set once the fade-in ends, after which each
		/// timer run fades the form out and closes it.
		/// </summary>
		private bool				_windowClose;
		/// <summary>
		/// Grade buttons made in FeedBack_Load; only indexes 1 to 6 are filled and index 0 stays
		/// null, so every loop over the array starts at 1.
		/// </summary>
		private RadioButton[]		_radioButton;

		// Eigenschaften
		#region Datentypdeklaration der Eigenschaften
		
		// Datentypdeklaration der Eigenschaften 
		
		// Eigentümliche Eigenschaft
		private string _programmBereich
		{	
			// Lesezugriff auf das Feld _infoText
			get
			{
				// Backing field is _infoText; the value is sent as the mail subject in
				// bnt_Sent_Click.
				return 	_infoText;
			}
			// Schreibzugriff auf das Feld _infoText
			set
			{
				_infoText = value;
			}
		}
		
		#endregion		
		
		// Methoden
		#region Löscht nicht benötigte Objekte
		
		// Löscht nicht benötigte Objekte
		private void _ObjekteLöschen()
		{
		  // components owns timer1 and toolTip1, so disposing it also stops and releases the
		  // timer.
		  if (components != null) 
		  {
		    components.Dispose();
		  }
		}
		
		#endregion

		#endregion

		#region Vom Windows Form-Designer generierter Code

		public FeedBack()
		{
			// Erforderlich für die Unterstützung des Windows Form-Designers
			InitializeComponent();
			
			_infoText = string.Empty;
			_note = string.Empty;
			_radioButton = new RadioButton[7];		// Alle 6 Radiobutton-Felder
			_opacity = 0;
			_windowClose = false;
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				try
				{
					_ObjekteLöschen();			// Löscht die restichen Objekte...
				}
				finally
				{
					base.Dispose( disposing );	// Löscht die Anwendung endgültig	
				}
			}
			else
			{
				base.Dispose( disposing );		// Löscht die Anwendung endgültig	
			}
		}

		#region Codedesigner-generierter Code
		
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button bnt_Sent;
		private System.Windows.Forms.Button bnt_Hilfe;
		private System.Windows.Forms.Button bnt_Abbrechen;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.GroupBox gB_Noten;
		private System.Windows.Forms.RichTextBox rTBox;
		private System.Windows.Forms.RadioButton rB_1;
		private System.Windows.Forms.RadioButton rB_2;
		private System.Windows.Forms.RadioButton rB_3;
		private System.Windows.Forms.RadioButton rB_4;
		private System.Windows.Forms.ComboBox cB_Auswahl;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		
		// Designercode
		private void InitializeComponent()
		{	
			// Ressourcen für codefreies ändern
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeedBack));
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cB_Auswahl = new System.Windows.Forms.ComboBox();
			this.rTBox = new System.Windows.Forms.RichTextBox();
			this.bnt_Abbrechen = new System.Windows.Forms.Button();
			this.gB_Noten = new System.Windows.Forms.GroupBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.rB_4 = new System.Windows.Forms.RadioButton();
			this.rB_3 = new System.Windows.Forms.RadioButton();
			this.rB_2 = new System.Windows.Forms.RadioButton();
			this.rB_1 = new System.Windows.Forms.RadioButton();
			this.bnt_Sent = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.bnt_Hilfe = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.cB_Auswahl);
			this.groupBox1.ForeColor = System.Drawing.Color.Navy;
			this.groupBox1.Location = new System.Drawing.Point(160, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(349, 56);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Welche Aktion haben Sie durchgeführt?";
			//
			// cB_Auswahl
			//
			this.cB_Auswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cB_Auswahl.FormattingEnabled = true;
			this.cB_Auswahl.Items.AddRange(new object[] {
						"Rechnung hinzufügen",
						"Rechnung drucken",
						"Einstellungen ändern",
						"Allgemeine Programmführung",
						"Menüführung",
						"Andere"});
			this.cB_Auswahl.Location = new System.Drawing.Point(15, 19);
			this.cB_Auswahl.Name = "cB_Auswahl";
			this.cB_Auswahl.Size = new System.Drawing.Size(284, 21);
			this.cB_Auswahl.TabIndex = 0;
			//
			// rTBox
			//
			this.rTBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rTBox.ForeColor = System.Drawing.Color.Navy;
			this.rTBox.Location = new System.Drawing.Point(160, 207);
			this.rTBox.Name = "rTBox";
			this.rTBox.Size = new System.Drawing.Size(349, 157);
			this.rTBox.TabIndex = 5;
			this.rTBox.Text = "";
			//
			// bnt_Abbrechen
			//
			this.bnt_Abbrechen.Image = ((System.Drawing.Image)(resources.GetObject("bnt_Abbrechen.Image")));
			this.bnt_Abbrechen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bnt_Abbrechen.Location = new System.Drawing.Point(539, 218);
			this.bnt_Abbrechen.Name = "bnt_Abbrechen";
			this.bnt_Abbrechen.Size = new System.Drawing.Size(134, 41);
			this.bnt_Abbrechen.TabIndex = 8;
			this.bnt_Abbrechen.Text = "&Abbrechen";
			this.bnt_Abbrechen.UseVisualStyleBackColor = true;
			this.bnt_Abbrechen.Click += new System.EventHandler(this.bnt_Abbrechen_Click);
			//
			// gB_Noten
			//
			this.gB_Noten.ForeColor = System.Drawing.Color.Blue;
			this.gB_Noten.Location = new System.Drawing.Point(206, 388);
			this.gB_Noten.Name = "gB_Noten";
			this.gB_Noten.Size = new System.Drawing.Size(253, 43);
			this.gB_Noten.TabIndex = 6;
			this.gB_Noten.TabStop = false;
			this.gB_Noten.Text = "Schulnote für \"Due Invoice 1.0\":";
			//
			// pictureBox1
			//
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(31, 165);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(90, 80);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 18;
			this.pictureBox1.TabStop = false;
			//
			// rB_4
			//
			this.rB_4.AutoSize = true;
			this.rB_4.Location = new System.Drawing.Point(160, 166);
			this.rB_4.Name = "rB_4";
			this.rB_4.Size = new System.Drawing.Size(270, 17);
			this.rB_4.TabIndex = 4;
			this.rB_4.TabStop = true;
			this.rB_4.Text = "Ich werde nicht mehr mit diesem Programm arbeiten.";
			this.rB_4.UseVisualStyleBackColor = true;
			this.rB_4.Click += new System.EventHandler(this.rB_4_Click);
			//
			// rB_3
			//
			this.rB_3.AutoSize = true;
			this.rB_3.Location = new System.Drawing.Point(160, 142);
			this.rB_3.Name = "rB_3";
			this.rB_3.Size = new System.Drawing.Size(327, 17);
			this.rB_3.TabIndex = 3;
			this.rB_3.TabStop = true;
			this.rB_3.Text = "Ich bin ganz zufrieden damit, aber es könnte verbessert werden.";
			this.rB_3.UseVisualStyleBackColor = true;
			this.rB_3.Click += new System.EventHandler(this.rB_3_Click);
			//
			// rB_2
			//
			this.rB_2.AutoSize = true;
			this.rB_2.Location = new System.Drawing.Point(160, 118);
			this.rB_2.Name = "rB_2";
			this.rB_2.Size = new System.Drawing.Size(195, 17);
			this.rB_2.TabIndex = 2;
			this.rB_2.TabStop = true;
			this.rB_2.Text = "Das Programm ist viel zu kompliziert.";
			this.rB_2.UseVisualStyleBackColor = true;
			this.rB_2.Click += new System.EventHandler(this.rB_2_Click);
			//
			// rB_1
			//
			this.rB_1.AutoSize = true;
			this.rB_1.Checked = true;
			this.rB_1.Location = new System.Drawing.Point(160, 94);
			this.rB_1.Name = "rB_1";
			this.rB_1.Size = new System.Drawing.Size(102, 17);
			this.rB_1.TabIndex = 1;
			this.rB_1.TabStop = true;
			this.rB_1.Text = "Keine Probleme!";
			this.rB_1.UseVisualStyleBackColor = true;
			this.rB_1.Click += new System.EventHandler(this.rB_1_Click);
			//
			// bnt_Sent
			//
			this.bnt_Sent.Image = ((System.Drawing.Image)(resources.GetObject("bnt_Sent.Image")));
			this.bnt_Sent.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bnt_Sent.Location = new System.Drawing.Point(539, 130);
			this.bnt_Sent.Name = "bnt_Sent";
			this.bnt_Sent.Size = new System.Drawing.Size(134, 41);
			this.bnt_Sent.TabIndex = 7;
			this.bnt_Sent.Text = "&Senden";
			this.bnt_Sent.UseVisualStyleBackColor = true;
			this.bnt_Sent.Click += new System.EventHandler(this.bnt_Sent_Click);
			//
			// timer1
			//
			this.timer1.Enabled = true;
			this.timer1.Interval = 200;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			//
			// bnt_Hilfe
			//
			this.bnt_Hilfe.Image = ((System.Drawing.Image)(resources.GetObject("bnt_Hilfe.Image")));
			this.bnt_Hilfe.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bnt_Hilfe.Location = new System.Drawing.Point(539, 314);
			this.bnt_Hilfe.Name = "bnt_Hilfe";
			this.bnt_Hilfe.Size = new System.Drawing.Size(134, 41);
			this.bnt_Hilfe.TabIndex = 9;
			this.bnt_Hilfe.Text = "Hilfe";
			this.toolTip1.SetToolTip(this.bnt_Hilfe, "Hilfe - F1");
			this.bnt_Hilfe.UseVisualStyleBackColor = true;
			this.bnt_Hilfe.Click += new System.EventHandler(this.bnt_Hilfe_Click);
			//
			// FeedBack
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(717, 454);
			this.Controls.Add(this.bnt_Hilfe);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.rTBox);
			this.Controls.Add(this.bnt_Abbrechen);
			this.Controls.Add(this.gB_Noten);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.rB_4);
			this.Controls.Add(this.rB_3);
			this.Controls.Add(this.rB_2);
			this.Controls.Add(this.rB_1);
			this.Controls.Add(this.bnt_Sent);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FeedBack";
			this.Opacity = 0;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FeedBack";
			this.Load += new System.EventHandler(this.FeedBack_Load);
			this.Shown += new System.EventHandler(this.FeedBack_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FeedBack_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FeedBack_KeyDown);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	
		#endregion
			
		#region Events

		// Weitere Methoden
		#region Weitere Methoden für Events
		
		// Weitere Methoden für Events
		private void _sendCompletedCallback(object sender,AsyncCompletedEventArgs e)
		{
			if(e.Cancelled)
			{
				MessageBox.Show("Der Vorgang wurde Abgebrochen","Vorgang abgebrochen...",MessageBoxButtons.OK,MessageBoxIcon.Hand); 
			}
			if(e.Error!=null)
			{
				MessageBox.Show(e.Error.Message,"Fehler beim senden...",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			else
			{
				MessageBox.Show("Vielen Dank für Ihre Hilfe, die Antwort wurde erfolgreich versendet.","Feedback wurde erfolgreich versendet...",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				// On success the form is closed; FeedBack_FormClosing turns this into a fade-out.
				Close(); 
			}
		}
		
		#endregion
				
		// Ereignismethoden
		#region Ereignismethoden
		
		// Ereignismethoden
		private void FeedBack_Load(object sender, System.EventArgs e)
		{
			// x starts at 10 and grows by 38 per button, so grades 1 to 6 sit at x = 10, 48, 86,
			// 124, 162 and 200 inside gB_Noten.
			int i, x = 10;
			cB_Auswahl.SelectedIndex = 0;										// Startindex
			for(i=1;i<7;i++)
			{
				_radioButton[i] = new RadioButton();
				_radioButton[i].Text = i.ToString();							// Startinhalt
				_radioButton[i].Location = new Point(x,19);						// x,y
				_radioButton[i].AutoSize = true;
				_radioButton[i].Size = _radioButton[i].PreferredSize;	// Mono wendet AutoSize hier nicht an
				gB_Noten.Controls.Add(_radioButton[i]);
				x +=38;
			}
			// Grade 3 starts checked, so _radioBoxenCheck finds a grade even if the user never
			// picks one; rB_1 is checked in the designer, so its caption is the default subject.
			_radioButton[3].Checked = true;										// ein erstes zeichen
			_programmBereich = rB_1.Text;										// ein erstes zeichen
		}
		// Ereignismethode beim Anzeigen der Form.
		private void FeedBack_Shown(object sender, System.EventArgs e)
		{
			rTBox.Focus();
		}
		
		// Ereignismethode zum schließen des Fensters
		private void FeedBack_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Only a fully transparent form may close. Otherwise the close is cancelled and the
			// timer restarted; with _windowClose set it fades out and calls Close again at zero
			// opacity, which then passes here.
			if (Opacity == 0)
			{
				e.Cancel = false;
			}
			else
			{
				timer1.Enabled = true;
				e.Cancel = true;
			}
		}
		
		private void FeedBack_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F1)
			{
				bnt_Hilfe_Click(sender,e);
			}
		}
		
		private void bnt_Sent_Click(object sender, System.EventArgs e)
		{	
			MailMessage msgMail = null;
			MailAddress fromAddress = null;
			SmtpClient smtp = null;
				
			string _userToken,_mailSubject;
			_userToken = null;
			_mailSubject = null;
			// Errors while building the message or starting the send land in the catch below;
			// delivery failures arrive later in _sendCompletedCallback.
			try
			{
				////////////////////////////////////
				// Übergabewert für Note schicken //
				////////////////////////////////////
				_radioBoxenCheck();
					
				////////////////////////////////////////////////
				// Übergabewert für Betriebssysteminfo schicken
				_userToken = "\nComputer-Name: " + SystemInformation.ComputerName+
					"\nUser-Name: "+SystemInformation.UserName+
					"\nDomain-Name: "+SystemInformation.UserDomainName;

				_mailSubject = "Feedback Due Invoice";      // Betreff für Userstatus
    
				// Mail versenden
				msgMail = new MailMessage();
				fromAddress = new MailAddress("DueInvoice@dueinvoice.example");
    
				msgMail.IsBodyHtml = false;
				msgMail.To.Add("DueInvoice@dueinvoice.example");
				msgMail.From = fromAddress;             // von welcher Mail Adresse
				msgMail.Subject = _programmBereich; 	// Betreff jeweil, je nach Bereich bis auf (meldung)
				msgMail.Body =	"\nAuswahltext: "+cB_Auswahl.Text+
					"\n\nMeldung:\n\n"+rTBox.Text+"\n\nSchulnote: "+_note+_userToken;  												
				// Host, port and password come from SMTP_HOST, SMTP_PORT and SMTP_PASSWORD; host
				// and port fall back to defaults, and a non-numeric SMTP_PORT throws into the
				// catch below.
				string host = Environment.GetEnvironmentVariable("SMTP_HOST") ?? "smtp.ionos.de";
				int port = Convert.ToInt32(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "587");
				smtp = new SmtpClient(host,port);
				smtp.EnableSsl = true;

				smtp.SendCompleted += new SendCompletedEventHandler(_sendCompletedCallback);
				// Disposes message and client only after the send has finished, since SendAsync
				// still uses them; it runs after _sendCompletedCallback because it was attached
				// second.
				smtp.SendCompleted += delegate { msgMail.Dispose(); smtp.Dispose(); };
				smtp.Credentials = new NetworkCredential("DueInvoice@dueinvoice.example",Environment.GetEnvironmentVariable("SMTP_PASSWORD"));
				// _mailSubject travels only as the user state of the asynchronous call; it is not
				// put into the message.
				smtp.SendAsync(msgMail,_mailSubject);									// Asenchron
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message,"Fehler beim senden...",MessageBoxButtons.OK,MessageBoxIcon.Hand); 
			}
		}
		
		private void bnt_Abbrechen_Click(object sender, System.EventArgs e)
		{
			timer1.Enabled = true;
		}
		// Öffnet die Hilfeform
		private void bnt_Hilfe_Click(object sender, System.EventArgs e)
		{
			FrmHelp	_frmHelp = null;
			
			// ein Ressourcenobjekt erstellen 
			ResourceManager rm = new System.Resources.ResourceManager
				("InvoiceBook.MyRes", Assembly.GetEntryAssembly());
			
			_frmHelp = new FrmHelp();                           		// ein Objekt für das Formular
			// Help text is the rgFeedBack string from the entry assembly's resources; the form is
			// shown modally and disposed as soon as it returns.
			_frmHelp._hlpTextTwo(rm.GetString("rgFeedBack"),4,3);   // Übergabe, Index angeben
			_frmHelp.ShowDialog();										        // zeigt das Formular in der Anwendung
			_frmHelp.Dispose();
		}
		
		#endregion		
		
		// Schleifen
		#region Funktionen und Schleifen für Events
		// _radioboxCheck : Aktuelle Einstellung in Noten
		private void _radioBoxenCheck()
		{
			// Writes the number of the checked grade button into _note as text, for example "5"
			// when the fifth is checked.
			int i;
			for(i=1;i<7;i++)
			{
				if(_radioButton[i].Checked)
				{
					_note = i.ToString();
				}
			}
		}
		
		#endregion
		#endregion
		
		// Ereignismethoden
		#region Speichert die Einstellung für Programmbereich
		
		// Speichert die Einstellung für Programmbereich
		private void rB_1_Click(object sender, System.EventArgs e)
		{
			// Each of the four upper radio buttons saves its caption here, and that caption
			// becomes the mail subject.
			_programmBereich = rB_1.Text;
		}
			
		// Speichert die Einstellung für Programmbereich
		private void rB_2_Click(object sender, System.EventArgs e)
		{
			_programmBereich = rB_2.Text;
		}
		
		// Speichert die Einstellung für Programmbereich
		private void rB_3_Click(object sender, System.EventArgs e)
		{
			_programmBereich = rB_3.Text;
		}

		// Speichert die Einstellung für Programmbereich
		private void rB_4_Click(object sender, System.EventArgs e)
		{
			_programmBereich = rB_4.Text;
		}
		
		#endregion	
		// Timer-Ereignismethode zum schließen
		private void timer1_Tick(object sender, System.EventArgs e)
		{				
			if(_windowClose == false)
			{
				_opacity +=0.1;		// Werte hinzu
				// 0.1 added ten times gives slightly under 1.0, so the fade-in stops on the
				// eleventh tick, about 2.2 s at 200 ms, and only then sets _windowClose.
				if(_opacity>1.0)
				{
					_windowClose = true;
					timer1.Enabled = false;
				}
				else
				{
					Opacity = _opacity;
				}
			}
			else
			{
				_opacity -=0.1;		// Werte abziehen
				if(_opacity<0.0)
				{
					// The form is made fully transparent before Close, so FeedBack_FormClosing
					// lets the close through instead of restarting the timer.
					Opacity = 0;
					timer1.Enabled = false;
					Close();
				}
				else
				{
					Opacity = _opacity;
				}
			}
		}
	}
}
