using System;
using System.Drawing;
using System.Windows.Forms;

namespace InvoiceBook
{
	/// <summary>
	/// Hilfe-Formular: zeigt den Hilfetext eines Dialogs mit Kapitel und Abschnitt.
	/// </summary>
	public class FrmHelp : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox rTBox_Hilfe;

		public FrmHelp()
		{
			// Erforderlich für die Unterstützung des Windows Form-Designers
			InitializeComponent();
		}

		// Codedesigner - Initialisierung
		private void InitializeComponent()
		{
			this.rTBox_Hilfe = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			//
			// rTBox_Hilfe
			//
			this.rTBox_Hilfe.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rTBox_Hilfe.ForeColor = System.Drawing.Color.Navy;
			this.rTBox_Hilfe.Name = "rTBox_Hilfe";
			this.rTBox_Hilfe.ReadOnly = true;
			//
			// FrmHelp
			//
			this.ClientSize = new System.Drawing.Size(420, 260);
			this.Controls.Add(this.rTBox_Hilfe);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FrmHelp";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Hilfe";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Übernahme des Hilfetextes
		/// </summary>
		///	<param name="_text">Hilfetext des Dialogs</param>
		///	<param name="_kapitel">Kapitel der Hilfe</param>
		///	<param name="_abschnitt">Abschnitt im Kapitel</param>
		public void _hlpTextTwo(string _text, int _kapitel, int _abschnitt)
		{
			rTBox_Hilfe.Text = _text;
			this.Text = "Hilfe - Kapitel " + _kapitel + "." + _abschnitt;
		}
	}
}
