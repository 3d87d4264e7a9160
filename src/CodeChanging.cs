/*
 * Lets the user set, change or remove a password kept in one per-user registry value, stored
 * through the reversible character shift in RB_Code. When shown, the form checks whether the
 * registry key exists. If it does not, the dialog acts as first-time setup: the old-password field
 * and the disable option are switched off. The OK handler reads the stored value, decodes and
 * compares it with the typed old password via RB_Code.kennwortPruefen, and only on a match writes
 * a newly encoded password or deletes the key. The text-changed and key-press handlers keep the OK
 * button's enabled state in step with the inputs and move focus field by field on Enter.
 */
using System; using System.Drawing; using System.Collections; using System.Windows.Forms; 
using System.Net; using System.IO; using System.Threading; using System.Text;
using System.Diagnostics; using System.ComponentModel; using System.Data;
using Microsoft.Win32;
using System.Resources;
using System.Reflection;

namespace InvoiceBook
{
  /// <summary>
  /// All lasting state lives in the registry; the three string fields below are set once in the
  /// constructor and shared by the Shown check and the OK handler, so they must stay consistent.
  /// </summary>
  public class CodeChanging : System.Windows.Forms.Form
  {
    /// <summary>
    /// Root hive prefix, needed only by Registry.GetValue/SetValue; the OpenSubKey and DeleteSubKey
    /// calls start from Registry.CurrentUser and take the path alone.
    /// </summary>
    private string _basisSchluessel;
    /// <summary>
    /// Subkey path under the current user's hive; deleting this key is how the password gets
    /// disabled.
    /// </summary>
    private string _registryPfad;
    /// <summary>
    /// Name of the value inside that key which holds the encoded password.
    /// </summary>
    private string _registrySchluessel;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.CheckBox chk_NoKennwort;
    private System.Windows.Forms.CheckBox checkBox1;
    private System.Windows.Forms.Button bnt_Hilfe;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.Label lab_Info;
    private System.Windows.Forms.Button bnt_Abbrechen;
    private System.Windows.Forms.Button bnt_Ok;
    private System.Windows.Forms.TextBox text_PW_2;
    private System.Windows.Forms.TextBox text_PW_1;
    private System.Windows.Forms.TextBox text_PW_Old;
    private System.ComponentModel.IContainer components;
    //---
    public CodeChanging()
    {
      InitializeComponent();

      // Registry - Schlüssel
      _basisSchluessel = @"HKEY_CURRENT_USER\"; // HIVE
      _registryPfad = @"Sell\IVMGDBEGBD\DHDMDMEJDDE\DDSEDCDDE23223HMMN\HESCXSED";
      _registrySchluessel = @"3734cdcdcd-2332wwe-dcd333-3e3e3-846fbrnfr3989"; // Key
    }
    //---
    protected override void Dispose(bool disposing)
    {
      // components owns the tooltip, so disposing it releases the tooltip together with the form.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    //---
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodeChanging));
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.lab_Info = new System.Windows.Forms.Label();
      this.bnt_Abbrechen = new System.Windows.Forms.Button();
      this.bnt_Ok = new System.Windows.Forms.Button();
      this.text_PW_2 = new System.Windows.Forms.TextBox();
      this.text_PW_1 = new System.Windows.Forms.TextBox();
      this.text_PW_Old = new System.Windows.Forms.TextBox();
      this.chk_NoKennwort = new System.Windows.Forms.CheckBox();
      this.bnt_Hilfe = new System.Windows.Forms.Button();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(162, 118);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(107, 13);
      this.label3.TabIndex = 56;
      this.label3.Text = "Kennwort bestätigen:";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(162, 91);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(89, 13);
      this.label2.TabIndex = 55;
      this.label2.Text = "Neues Kennwort:";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(162, 66);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(101, 13);
      this.label1.TabIndex = 54;
      this.label1.Text = "Aktuelles Kennwort:";
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.Location = new System.Drawing.Point(25, 47);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(100, 88);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox1.TabIndex = 53;
      this.pictureBox1.TabStop = false;
      // 
      // lab_Info
      // 
      this.lab_Info.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lab_Info.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.lab_Info.Location = new System.Drawing.Point(25, -1);
      this.lab_Info.Name = "lab_Info";
      this.lab_Info.Size = new System.Drawing.Size(615, 35);
      this.lab_Info.TabIndex = 52;
      this.lab_Info.Text = "Geben Sie Ihr aktuelles Kennwort ein, bitte beachten Sie dabei die Groß- und Kleinschreibung!";
      this.lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // bnt_Abbrechen
      // 
      this.bnt_Abbrechen.Image = ((System.Drawing.Image)(resources.GetObject("bnt_Abbrechen.Image")));
      this.bnt_Abbrechen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.bnt_Abbrechen.Location = new System.Drawing.Point(459, 92);
      this.bnt_Abbrechen.Name = "bnt_Abbrechen";
      this.bnt_Abbrechen.Size = new System.Drawing.Size(181, 27);
      this.bnt_Abbrechen.TabIndex = 51;
      this.bnt_Abbrechen.Text = "Vorgang abbrechen";
      this.bnt_Abbrechen.UseVisualStyleBackColor = true;
      this.bnt_Abbrechen.Click += new System.EventHandler(this.bnt_Abbrechen_Click);
      // 
      // bnt_Ok
      // 
      this.bnt_Ok.Enabled = false;
      this.bnt_Ok.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.bnt_Ok.Image = ((System.Drawing.Image)(resources.GetObject("bnt_Ok.Image")));
      this.bnt_Ok.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.bnt_Ok.Location = new System.Drawing.Point(459, 59);
      this.bnt_Ok.Name = "bnt_Ok";
      this.bnt_Ok.Size = new System.Drawing.Size(181, 27);
      this.bnt_Ok.TabIndex = 50;
      this.bnt_Ok.Text = "Jetzt: Kennwort ändern";
      this.bnt_Ok.UseVisualStyleBackColor = true;
      this.bnt_Ok.Click += new System.EventHandler(this.bnt_Ok_Click);
      // 
      // text_PW_2
      // 
      this.text_PW_2.BackColor = System.Drawing.SystemColors.Info;
      this.text_PW_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.text_PW_2.ForeColor = System.Drawing.Color.DarkGray;
      this.text_PW_2.Location = new System.Drawing.Point(272, 115);
      this.text_PW_2.MaxLength = 15;
      this.text_PW_2.Name = "text_PW_2";
      this.text_PW_2.PasswordChar = '*';
      this.text_PW_2.Size = new System.Drawing.Size(181, 20);
      this.text_PW_2.TabIndex = 49;
      this.text_PW_2.TextChanged += new System.EventHandler(this.text_PW_2_TextChanged);
      this.text_PW_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_PW_2_KeyPress);
      // 
      // text_PW_1
      // 
      this.text_PW_1.BackColor = System.Drawing.SystemColors.Info;
      this.text_PW_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.text_PW_1.ForeColor = System.Drawing.Color.DarkGray;
      this.text_PW_1.Location = new System.Drawing.Point(272, 88);
      this.text_PW_1.MaxLength = 15;
      this.text_PW_1.Name = "text_PW_1";
      this.text_PW_1.PasswordChar = '*';
      this.text_PW_1.Size = new System.Drawing.Size(181, 20);
      this.text_PW_1.TabIndex = 48;
      this.text_PW_1.TextChanged += new System.EventHandler(this.text_PW_1_TextChanged);
      this.text_PW_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_PW_1_KeyPress);
      // 
      // text_PW_Old
      // 
      this.text_PW_Old.BackColor = System.Drawing.SystemColors.Info;
      this.text_PW_Old.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.text_PW_Old.ForeColor = System.Drawing.Color.DarkGray;
      this.text_PW_Old.Location = new System.Drawing.Point(272, 63);
      this.text_PW_Old.MaxLength = 15;
      this.text_PW_Old.Name = "text_PW_Old";
      this.text_PW_Old.PasswordChar = '*';
      this.text_PW_Old.Size = new System.Drawing.Size(181, 20);
      this.text_PW_Old.TabIndex = 47;
      this.text_PW_Old.TextChanged += new System.EventHandler(this.text_PW_Old_TextChanged);
      this.text_PW_Old.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_PW_Old_KeyPress);
      // 
      // chk_NoKennwort
      // 
      this.chk_NoKennwort.AutoSize = true;
      this.chk_NoKennwort.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.chk_NoKennwort.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.chk_NoKennwort.Location = new System.Drawing.Point(272, 146);
      this.chk_NoKennwort.Name = "chk_NoKennwort";
      this.chk_NoKennwort.Size = new System.Drawing.Size(173, 18);
      this.chk_NoKennwort.TabIndex = 57;
      this.chk_NoKennwort.Text = "Kennwort deaktivieren";
      this.toolTip1.SetToolTip(this.chk_NoKennwort, "Wird nicht empfohlen.");
      this.chk_NoKennwort.UseVisualStyleBackColor = true;
      this.chk_NoKennwort.CheckedChanged += new System.EventHandler(this.chk_NoKennwort_CheckedChanged);
      // 
      // bnt_Hilfe
      // 
      this.bnt_Hilfe.Image = ((System.Drawing.Image)(resources.GetObject("bnt_Hilfe.Image")));
      this.bnt_Hilfe.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.bnt_Hilfe.Location = new System.Drawing.Point(459, 125);
      this.bnt_Hilfe.Name = "bnt_Hilfe";
      this.bnt_Hilfe.Size = new System.Drawing.Size(181, 27);
      this.bnt_Hilfe.TabIndex = 58;
      this.bnt_Hilfe.Text = "Hilfe";
      this.bnt_Hilfe.UseVisualStyleBackColor = true;
      this.bnt_Hilfe.Click += new System.EventHandler(this.bnt_Hilfe_Click);
      // 
      // toolTip1
      // 
      this.toolTip1.IsBalloon = true;
      // 
      // CodeChanging
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.ClientSize = new System.Drawing.Size(652, 174);
      this.Controls.Add(this.bnt_Hilfe);
      this.Controls.Add(this.chk_NoKennwort);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.lab_Info);
      this.Controls.Add(this.bnt_Abbrechen);
      this.Controls.Add(this.bnt_Ok);
      this.Controls.Add(this.text_PW_2);
      this.Controls.Add(this.text_PW_1);
      this.Controls.Add(this.text_PW_Old);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CodeChanging";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Kennwort ändern...";
      this.Shown += new System.EventHandler(this.CodeChanging_Shown);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CodeChanging_KeyDown);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    //---
    /* ********************************************************************** */
    private void CodeChanging_Shown(object sender, EventArgs e)
    {
      // Ist noch kein Kennwort aktiv?
      RegistryKey _registryKey = Registry.CurrentUser.OpenSubKey(_registryPfad); // HIVE

      // OpenSubKey returns null when no key exists, meaning no password has been set yet; the
      // old-password box stays disabled and empty, which lets the OK check later compare an empty
      // entry with an empty decoded value.
      if (_registryKey == null) // nicht vorhanden...
      {
        chk_NoKennwort.Enabled = false;
        text_PW_Old.Enabled = false;
        text_PW_Old.BackColor = Color.LightGray;
        lab_Info.Text = "Bitte vergeben Sie ein Kennwort, beachten Sie dabei die Groß -und Kleinschreibung.";
      }
      else
      {
        // The key was opened only to test that it exists, so it is closed at once.
        _registryKey.Close();
      }
    }
    //---
    private void CodeChanging_KeyDown(object sender, KeyEventArgs e)
    {
      // KeyPreview is true, so F1 reaches this handler even while a text box has focus.
      if (e.KeyCode == Keys.F1)
      {
        bnt_Hilfe_Click(sender, e);
      }
    }
    //---
    /* ********************************************************************** */
    private void bnt_Ok_Click(object sender, EventArgs e)
    {
      RegistryKey _registryKey;
      string _encoderString;
      string _kennwortFromRegistry;

      // PRÜFEN OB DAS ALTE PASSWORT RICHTIG EINGEGEBEN WURDE .
      try
      {
        // GetValue gives null when the key is missing and the default "" when only the value is
        // missing; entschluesseln turns null into "" too. Example: first run, no key, null decodes
        // to "", which equals the empty disabled old-password field, so the check passes.
        _kennwortFromRegistry = (string)Registry.GetValue(_basisSchluessel + _registryPfad, _registrySchluessel, "");
        
        // Every branch, including disabling, needs the old password to match first; with the
        // checkbox unchecked and either new field empty, nothing happens and no message is shown.
        if (RB_Code.kennwortPruefen(_kennwortFromRegistry, text_PW_Old.Text))
        {
          // Den IS-CHECKED ermittlen.
          if (chk_NoKennwort.Checked == false)
          {
            // Wenn die Test_PW.Text nicht  = =String.Empty ist.
            if ((text_PW_1.Text != String.Empty) && (text_PW_2.Text != String.Empty))
            {
              // Wird geprüft, ob die beiden Eingaben des Kennwortes übereinstimmen.
              if (text_PW_1.Text == text_PW_2.Text)
              {
                // Wenn die Eingaben gleich sind, wird das Kennwort verschlüsselt.
                _encoderString = RB_Code.verschluesseln(text_PW_1.Text);

                // Und anschließend in der Registrierung eingetragen.
                Microsoft.Win32.Registry.SetValue(_basisSchluessel + _registryPfad, _registrySchluessel, _encoderString);

                // Bestätigung, das Kennwort wurde erfolgreich gesetzt.
                MessageBox.Show("Das Kennwort wurde erfolgreich gesetzt!", "Kennwort gesetzt!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Registry.SetValue creates the key when it is missing, so the first password also
                // creates the key the Shown check looks for next time.
                this.Close();
              }

              // Wenn die Beiden Eingaben nicht gleich sind.. Anzeigen das die Eingaben wiederholt werden sollen.
              else
              {
                MessageBox.Show("Beide Kennwörter stimmen nicht überein,\nbitte wiederholen Sie die Eingaben.",
                  "Eingabe wiederholen...", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Clearing both new fields fires their TextChanged handlers, which disable OK
                // until both are filled again.
                text_PW_1.Text = String.Empty;
                text_PW_2.Text = String.Empty;
                text_PW_1.Focus();
              }

            }
          }
          else /* (chk_NoKennwort.Checked == true) */
          {
            // If the key does not exist, nothing is deleted, no message appears and the dialog
            // stays open.
            _registryKey = Registry.CurrentUser.OpenSubKey(_registryPfad);

            if (_registryKey != null)
            {
              _registryKey.Close();
              // aus der Registry entfernen ...
              Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(_registryPfad);

              // Bestätigung, dass das Kennwort deaktiviert wurde.
              MessageBox.Show("Das Kennwort wurde erfolgreich deaktiviert!", "Kennwort deaktiviert...", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              this.Close();
            }

          }
        }
        // Wenn die Eingabe des alten Kennwortes falsch ist, wird das angezeigt.
        else
        {
          // A wrong old password clears only that field; the new-password fields keep their text.
          MessageBox.Show("Das eingegebene Kennwort ist nicht korrekt.\nBitte wiederholen Sie die Eingabe.", "Eingabe nicht korrekt!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          text_PW_Old.Text = String.Empty;
          text_PW_Old.Focus();
        }

      }
      catch (Exception _e)
      {
        // Registry or encoding failures end up here as a message; the dialog stays open.
        MessageBox.Show(_e.Message, "Fehler beim setzen der Einstellungen...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }
    //---
    private void bnt_Abbrechen_Click(object sender, EventArgs e)
    {
      this.Close();
    }
    //---
    private void bnt_Hilfe_Click(object sender, EventArgs e)
    {
      // Help text comes from the entry assembly's InvoiceBook.MyRes resources under the name
      // rgKennwort.
      Assembly _asm = Assembly.GetEntryAssembly();
      ResourceManager _showRM = new ResourceManager("InvoiceBook.MyRes", _asm);

      string _msg;
      FrmHelp hlp = null;
      //--
      // Details...
      _msg = _showRM.GetString("rgKennwort");
      hlp = new FrmHelp();
      hlp._hlpTextTwo(_msg, 3, 4);

      // ShowDialog blocks until the help window closes; forms shown this way are not disposed on
      // close, hence the explicit Dispose.
      hlp.ShowDialog();
      hlp.Dispose();
    }
    //---
    /* ********************************************************************** */
    private void text_PW_1_TextChanged(object sender, System.EventArgs e)
    {
      // OK is enabled only when both new-password fields hold text; the old-password field is not
      // looked at here.
      if (text_PW_1.Text == String.Empty || text_PW_2.Text == String.Empty)
      {
        bnt_Ok.Enabled = false;
      }
      else
      {
        bnt_Ok.Enabled = true;
      }
    }
    //---
    private void text_PW_2_TextChanged(object sender, System.EventArgs e)
    {
      // Uses the same rule, so an edit in either field re-evaluates both.
      text_PW_1_TextChanged(sender, e);
    }
    //---
    private void text_PW_Old_KeyPress(object sender, KeyPressEventArgs e)
    {
      try
      {
        // Handled stops the Enter key from reaching the text box, and focus moves on to the
        // new-password field.
        if (e.KeyChar == '\r')
        {
          e.Handled = true;
          text_PW_1.Focus(); 
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Fehler beim setzen der Einstellungen...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }
    //---
    private void text_PW_Old_TextChanged(object sender, EventArgs e)
    {
      // Wenn _CheckedChanged true ist.
      if (chk_NoKennwort.Checked)
      {
        // Only while disabling is chosen does the old-password field decide the OK state, since
        // the new fields are then empty and disabled.
        if (text_PW_Old.Text != String.Empty)
        {
          bnt_Ok.Enabled = true;
        }
        else
        {
          bnt_Ok.Enabled = false;
        }
      }
    }
    //---
    private void text_PW_1_KeyPress(object sender, KeyPressEventArgs e)
    {
      try
      {
        // Same Enter handling as the old-password field, moving on to the confirmation field.
        if (e.KeyChar == '\r')
        {
          e.Handled = true;
          text_PW_2.Focus(); 
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Fehler beim setzen der Einstellungen...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }
    //---
    private void text_PW_2_KeyPress(object sender, KeyPressEventArgs e)
    {
      try
      {
        if (e.KeyChar == '\r')
        {
          e.Handled = true;
          // Enter in the confirmation field submits directly, calling the OK handler even when the
          // OK button itself is disabled.
          bnt_Ok_Click(sender, e);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Fehler beim setzen der Einstellungen...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }
    //---
    /* ********************************************************************** */
    private void chk_NoKennwort_CheckedChanged(object sender, EventArgs e)
    {
      // wurde der Haken im Check-Box gesetzt ? 
      if (chk_NoKennwort.Checked)
      {
        // Input - Deaktivierung
        text_PW_1.Enabled = false;
        text_PW_2.Enabled = false;
        // Input - Hintergrundfarben
        text_PW_1.BackColor = Color.LightGray;
        text_PW_2.BackColor = Color.LightGray;
        // Input - Textfelder: auf Leer setzen.
        text_PW_1.Text = String.Empty;
        // Clearing these fires their TextChanged handler, which disables OK; typing into the
        // old-password field enables it again.
        text_PW_2.Text = String.Empty;

        bnt_Ok.Text = "Jetzt: Kennwort deaktivieren";

      }
      else
      {
        // Input - Aktivierung  
        text_PW_1.Enabled = true; text_PW_2.Enabled = true; 
        // Input - Hintergrundfarben
        text_PW_1.BackColor = SystemColors.Info;
        text_PW_2.BackColor = SystemColors.Info;

        bnt_Ok.Text = "Jetzt: Kennwort ändern";
      }

      // Both states need the old password, so focus returns there.
      text_PW_Old.Focus();
    }
    //---
  }
}
/* ************************************************************************** */
class RB_Code
{
  //****************************************************************************
  public static string entschluesseln (string _password)
  {
    // Reverses verschluesseln by shifting every character +9, then −5, then +52, a net +56, giving
    // a string of the same length.
    string _entschluesselt;
    int _i, _j, _k;
    string _zwschErgbnss;
    char _chr;
    char _chrDeCode;
    string _codex;
    string _codex1;
    string _zwschString;
    string _zwschString1;

    _zwschString = null;
    _zwschErgbnss = null;
    _codex = null;
    _codex1 = null;
    _entschluesselt = null;

    Exception _exp = null;

    try
    {
      _entschluesselt = _password;

      _zwschString = String.Empty;
      _zwschErgbnss = String.Empty;
      _entschluesselt = String.Empty;

      // null decodes to "", which kennwortPruefen then compares with the entry like any other
      // result.
      if (_password == null)
      {
        return _entschluesselt = "";
      }

      //-----------------------------------
      // ersten Decode:

      _codex = _password;
      for (_k = 0; _k < _codex.Length; _k++)
      {
        _chr = _codex[_k];
        // The sum is cast back to char, so values near the top of the range wrap round in an
        // unchecked context instead of failing.
        _chr += (char)9;

        _zwschString = _zwschString + _chr.ToString();
      }

      //-----------------------------------
      // zweiten Decode:

      _codex1 = _zwschString;
      for (_j = 0; _j < _codex1.Length; _j++)
      {
        _chr = _codex1[_j];
        _chr -= (char)5;

        _zwschErgbnss = _zwschErgbnss + _chr.ToString();
      }

      //-----------------------------------
      // letzten Decode:

      _zwschString1 = _zwschErgbnss;
      // Example: stored ')' (41) becomes 50 after the first pass, 45 after the second and 97 ('a')
      // here, undoing the encoding of 'a'.
      for (_i = 0; _i < _zwschString1.Length; _i++)
      {
        _chrDeCode = _zwschString1[_i];
        _chrDeCode += (char)52;

        _entschluesselt = _entschluesselt + _chrDeCode.ToString();
      }
    }
    catch (Exception _e)
    {
      // On failure an empty string is returned, which kennwortPruefen treats as an ordinary
      // decoded value.
      _exp = _e;
      MessageBox.Show(_exp.Message, "Fehler beim setzen der Einstellungen...", MessageBoxButtons.OK, MessageBoxIcon.Warning);

      return _entschluesselt = String.Empty;
    }

    return _entschluesselt;
  }
  //---
  public static string verschluesseln (string _password)
  {
    int _i, _j, _k;
    string _encoderString;
    string _zwSchErgbnss;
    string _zwSchErgbnss1;
    char _chr;
    char _chrEncode;
    string _code;
    Exception _exp = null;

    // Shifts every character −52, then +5, then −9, a net −56; a null password throws on
    // _encoder.Length inside the try and so ends in the message box and an empty result.
    string _encoder = _password;
    _code = null;
    _zwSchErgbnss = null;
    _zwSchErgbnss1 = null;
    _encoderString = null;

    try
    {
      _encoder = _password;

      _code = String.Empty;
      _zwSchErgbnss = String.Empty;
      _zwSchErgbnss1 = String.Empty;

      //-----------------------------------
      // ersten Encode:

      for (_i = 0; _i < _encoder.Length; _i++)
      {
        _chrEncode = _encoder[_i];
        // Characters below 52 wrap round to the top of the char range in an unchecked context, and
        // the +52 in entschluesseln brings them back. Example: 'a' (97) becomes 45 here.
        _chrEncode -= (char)52;

        _code = _code + _chrEncode.ToString();

      }

      //-----------------------------------
      // zweiten Encode:

      for (_j = 0; _j < _code.Length; _j++)
      {
        _chr = _code[_j];
        _chr += (char)5;

        _zwSchErgbnss = _zwSchErgbnss + _chr.ToString();
      }

      //-----------------------------------
      // letzten Encode:

      for (_k = 0; _k < _zwSchErgbnss.Length; _k++)
      {
        // Continuing the example: 50 after the second pass, then 41 (')') here, the string that
        // gets stored.
        _chrEncode = _zwSchErgbnss[_k];
        _chrEncode -= (char)9;

        _zwSchErgbnss1 = _zwSchErgbnss1 + _chrEncode.ToString();
      }
    }

    catch (Exception exp)
    {
      _exp = exp;

      MessageBox.Show(_exp.Message, "Fehler beim setzen der Einstellungen...", MessageBoxButtons.OK, MessageBoxIcon.Warning);

      return _encoderString = String.Empty;
    }

    return _encoderString = _zwSchErgbnss1;
  }
  //---
  public static bool kennwortPruefen(string _password, string _passwordEnter)
  {
    string _ergbnss = null;
    Exception _exp = null;

    try
    {
      // The stored value is decoded and compared with the typed text using string ==, which is
      // ordinal and case-sensitive, as the dialog text warns.
      _ergbnss = RB_Code.entschluesseln(_password);

      if (_ergbnss == _passwordEnter)
      {
        return true;
      }

      return false;
    }
    catch (Exception _e)
    {
      // Any failure counts as a mismatch.
      _exp = _e;
      MessageBox.Show(_exp.Message, "Fehler beim setzen der Einstellungen...", MessageBoxButtons.OK, MessageBoxIcon.Warning);

      return false;
    }
  } 
}
