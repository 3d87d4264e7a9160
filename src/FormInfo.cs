/*
 * Shows a borderless info window that fades in with timer1, fades out and closes with timer2, and
 * can be dragged by RegisterLabel. On load it reads three values from the current user's registry
 * and writes a name into RegisterLabel only when the first two match fixed strings. Clicking the
 * close label starts timer2, which also stops timer1; clicking the picture opens a web page in the
 * default browser.
 */
using System;
using Microsoft.Win32;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace InvoiceBook
{
	/// <summary>
	/// Zusammenfassung für FormInfo.
	/// </summary>
	public partial class FormInfo : System.Windows.Forms.Form
	{
		#region "Private Variablen / Methoden"
		
		// Variablen
		private Point	_mouseCurrentPos,_mouseNewPos,_formPos,_formNewPos;
		private bool	_mouseDown;
		private double	_opacity;
		private bool	_Move;
		
		// Methoden
		#region Löscht nicht benötigte Objekte
		
		// Löscht nicht benötigte Objekte
		private void _ObjekteLöschen()
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		
		#endregion
		
		#endregion

		#region Vom Windows Form-Designer generierter Code

		public FormInfo()
		{
			// Erforderlich für die Unterstützung des Windows Form-Designers
			InitializeComponent();
			
			_opacity = 0;
			_mouseDown = false;
		}

		/// <summary>
		/// Die Verwendete Ressourcen bereinigen.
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
		
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label RegisterLabel;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Timer timer2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.ComponentModel.IContainer components;
		
		// Codedesigner - Initialisierung
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInfo));
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.RegisterLabel = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.label1.Location = new System.Drawing.Point(539, -2);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 54);
			this.label1.TabIndex = 0;
			this.toolTip1.SetToolTip(this.label1, "Schließen");
			this.label1.Click += new System.EventHandler(this.label1_Click);
			//
			// toolTip1
			//
			this.toolTip1.IsBalloon = true;
			//
			// RegisterLabel
			//
			this.RegisterLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.RegisterLabel.Cursor = System.Windows.Forms.Cursors.NoMove2D;
			this.RegisterLabel.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.RegisterLabel.ForeColor = System.Drawing.Color.White;
			this.RegisterLabel.Location = new System.Drawing.Point(52, 9);
			this.RegisterLabel.Name = "RegisterLabel";
			this.RegisterLabel.Size = new System.Drawing.Size(481, 23);
			this.RegisterLabel.TabIndex = 2;
			this.RegisterLabel.Text = "Registriert für: Unregistriert";
			this.RegisterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.RegisterLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RegisterLabel_MouseMove);
			this.RegisterLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RegisterLabel_MouseDown);
			this.RegisterLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RegisterLabel_MouseUp);
			//
			// timer1
			//
			this.timer1.Enabled = true;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			//
			// timer2
			//
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			//
			// pictureBox1
			//
			this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(1, 76);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(602, 345);
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			//
			// FormInfo
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Silver;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(604, 422);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.RegisterLabel);
			this.Controls.Add(this.pictureBox1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FormInfo";
			this.Opacity = 0;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TransparencyKey = System.Drawing.Color.Silver;
			this.Load += new System.EventHandler(this.FormInfo_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#endregion
					
		#region Events
		
		// Ereignismethoden
		#region Ereignismethoden 
		// Ereignismethoden zum laden der Form
		private void FormInfo_Load(object sender, System.EventArgs e)
		{
			string	_NameVersion, _Key;		// Deklarationen
			_Key = null;
			_NameVersion = null;
			// Registry.GetValue returns the given default "" when the value is missing and null
			// when the key itself is missing; either way the comparisons below fail and the label
			// keeps its designer text.
			_NameVersion = (string)Registry.GetValue(@"HKEY_CURRENT_USER\SYSTEM\",".pmcjd","");
			_Key = (string)Registry.GetValue(@"HKEY_CURRENT_USER\SYSTEM\",".lkmds","");
			string uName = (string)Registry.GetValue(@"HKEY_CURRENT_USER\ValdeTix\InvoiceManager\USER","Name","");
			
			if(_NameVersion == "852852-963963-741741-753-753-951" && _Key == "025DCWSAX8520369SXUHMN")
			{
				// A null uName also passes this check, because null differs from string.Empty, and
				// then shows No Name.
				if(_NameVersion == "852852-963963-741741-753-753-951" && _Key == "025DCWSAX8520369SXUHMN" && uName != string.Empty)
				{   
					if(uName == string.Empty || uName == null)
					{
						RegisterLabel.Text = "Registriert für: No Name";
					}
					else
					{   
						RegisterLabel.Text = "Registriert für: "+uName;
					}
				}
			}
				
		}
		// Ereignismethode zum schliessen der Form
		private void label1_Click(object sender, System.EventArgs e)
		{
			timer2.Enabled = true;			
		}		
		// Blendet die Form ein
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// timer1 keeps its default interval; 0.1 added ten times stays just under 1.0, so the
			// eleventh tick clamps to exactly 1.0 and stops, giving timer2 a fixed starting value.
			_opacity += 0.1;
			if(_opacity >= 1.0)
			{
				_opacity = 1.0;
				timer1.Enabled = false;
			}
			Opacity = _opacity;
		}
		// Blendet die Form aus und schliesst sie
		private void timer2_Tick(object sender, System.EventArgs e)
		{
			// Stops the fade-in in case the close label is clicked while it is still running, so
			// only one timer moves the opacity.
			timer1.Enabled = false;
			_opacity -= 0.1;
			if(_opacity <= 0.0)
			{
				Opacity = 0;
				timer2.Enabled = false;
				Close();
			}
			else
			{
				Opacity = _opacity;
			}
		}
		// Verschieben der rahmenlosen Form über das RegisterLabel
		private void RegisterLabel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Cursor and form screen positions are recorded at press time; MouseMove offsets the
			// stored form position by how far the cursor has moved since then.
			_mouseDown = true;
			_mouseCurrentPos = Control.MousePosition;
			_formPos = Location;
		}
		private void RegisterLabel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(_mouseDown)
			{
				_mouseNewPos = Control.MousePosition;
				// Example: form at (100, 50), pressed at (300, 60), cursor now at (320, 75) gives
				// the new location (120, 65).
				_formNewPos = new Point(_formPos.X + _mouseNewPos.X - _mouseCurrentPos.X, _formPos.Y + _mouseNewPos.Y - _mouseCurrentPos.Y);
				Location = _formNewPos;
			}
		}
		private void RegisterLabel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_mouseDown = false;
		}
		// Besucht die Registry-Seite
		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Die Internet Adresse wird aufgerufen...
				Process.Start("http://www.dueinvoice.example/");
			}
			catch(Exception err)
			{
				// Error - Message
				MessageBox.Show(err.Message,"Fehler in der Anwendung...",MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}
		}
		
		#endregion	
		#endregion
	}
}
