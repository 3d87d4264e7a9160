/*
 * Collects a registration key and a user name, then completes registration along one of two paths
 * depending on which of two fixed keys was typed. While the key is typed, the key-down handler
 * inserts dashes at fixed positions. Once 30 characters are present, the text-changed handler
 * shows an ok or no image, enlarges the form and sets the button caption. With the first key the
 * button sends an e-mail asynchronously, and the registry values are written only in the
 * completion callback after a successful send; the second key writes the same values at once. Both
 * paths close the form and put the name into the title of the owner, which must be a Form1.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using Microsoft.Win32;

namespace InvoiceBook
{
    public class RegEditForm : Form
    {
        /// <summary>
        /// Key entry box, upper-cased and capped at 30 characters, which is exactly the length of
        /// both accepted keys including their five dashes.
        /// </summary>
        private System.Windows.Forms.TextBox tBox_Reg;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pBoxOk;
        private System.Windows.Forms.PictureBox pBoxNo;
        /// <summary>
        /// Enabled from the start; together with the form's Opacity of 0 its tick handler fades the
        /// form in.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// User name, required on both registration paths; it is written to the registry and shown
        /// in the owner's title.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button RegButton;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button bnt_Hilfe;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;

        public RegEditForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegEditForm));
            this.tBox_Reg = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pBoxOk = new System.Windows.Forms.PictureBox();
            this.pBoxNo = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.RegButton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.bnt_Hilfe = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pBoxOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBoxNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tBox_Reg
            // 
            this.tBox_Reg.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tBox_Reg.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tBox_Reg.ForeColor = System.Drawing.Color.Maroon;
            this.tBox_Reg.Location = new System.Drawing.Point(90, 69);
            this.tBox_Reg.MaxLength = 30;
            this.tBox_Reg.Name = "tBox_Reg";
            this.tBox_Reg.Size = new System.Drawing.Size(267, 26);
            this.tBox_Reg.TabIndex = 0;
            this.tBox_Reg.TextChanged += new System.EventHandler(this.tBox_Reg_TextChanged);
            this.tBox_Reg.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tBox_Reg_KeyDown);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.label1.Location = new System.Drawing.Point(87, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(283, 33);
            this.label1.TabIndex = 1;
            this.label1.Text = "Bitte geben Sie den Registrierungsschlüssel ein, die Trennstriche werden automatisch gesetzt.";
            // 
            // pBoxOk
            // 
            this.pBoxOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pBoxOk.BackgroundImage")));
            this.pBoxOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pBoxOk.Location = new System.Drawing.Point(363, 69);
            this.pBoxOk.Name = "pBoxOk";
            this.pBoxOk.Size = new System.Drawing.Size(25, 22);
            this.pBoxOk.TabIndex = 2;
            this.pBoxOk.TabStop = false;
            this.pBoxOk.Visible = false;
            // 
            // pBoxNo
            // 
            this.pBoxNo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pBoxNo.BackgroundImage")));
            this.pBoxNo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pBoxNo.Location = new System.Drawing.Point(363, 69);
            this.pBoxNo.Name = "pBoxNo";
            this.pBoxNo.Size = new System.Drawing.Size(25, 22);
            this.pBoxNo.TabIndex = 3;
            this.pBoxNo.TabStop = false;
            this.pBoxNo.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(43, 121);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Name:";
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.ForeColor = System.Drawing.Color.Maroon;
            this.textBox1.Location = new System.Drawing.Point(90, 118);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(205, 22);
            this.textBox1.TabIndex = 5;
            // 
            // RegButton
            // 
            this.RegButton.ForeColor = System.Drawing.Color.FromArgb(128, 64, 0);
            this.RegButton.Image = ((System.Drawing.Image)(resources.GetObject("RegButton.Image")));
            this.RegButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.RegButton.Location = new System.Drawing.Point(301, 118);
            this.RegButton.Name = "RegButton";
            this.RegButton.Size = new System.Drawing.Size(91, 23);
            this.RegButton.TabIndex = 6;
            this.RegButton.Text = "Senden";
            this.RegButton.UseVisualStyleBackColor = true;
            this.RegButton.Click += new System.EventHandler(this.RegButton_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(55, 50);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // bnt_Hilfe
            // 
            this.bnt_Hilfe.Image = ((System.Drawing.Image)(resources.GetObject("bnt_Hilfe.Image")));
            this.bnt_Hilfe.Location = new System.Drawing.Point(405, 38);
            this.bnt_Hilfe.Name = "bnt_Hilfe";
            this.bnt_Hilfe.Size = new System.Drawing.Size(53, 31);
            this.bnt_Hilfe.TabIndex = 21;
            this.toolTip1.SetToolTip(this.bnt_Hilfe, "Hilfe - F1");
            this.bnt_Hilfe.UseVisualStyleBackColor = true;
            this.bnt_Hilfe.Click += new System.EventHandler(this.bnt_Hilfe_Click);
            // 
            // RegEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(482, 116);
            this.Controls.Add(this.bnt_Hilfe);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.RegButton);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pBoxNo);
            this.Controls.Add(this.pBoxOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tBox_Reg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegEditForm";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Due Invoice V 1.0 registrieren...";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RegEditForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pBoxOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBoxNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// KeyPreview is true, so F1 reaches this form-level handler whichever control has focus.
        /// </summary>
        private void RegEditForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                this.bnt_Hilfe_Click(sender, e);
            }
        }

        /// <summary>
        /// The key text is compared again here rather than relying on the visible image, so a click
        /// with any other text does nothing.
        /// </summary>
        private void RegButton_Click(object sender, EventArgs e)
        {
            try
            {
                // This path only starts the send, and success handling happens later in
                // _sendCompletedCallback.
                if (tBox_Reg.Text == "LCD-45-MNPQLSZ-FG7-NOPQS-PMCJD")
                {
                    if (textBox1.Text != string.Empty)
                    {
                        // The mail body holds computer, user and domain name plus the entered
                        // name, each on its own line.
                        string ANET = "\nComputer-Name: " + System.Windows.Forms.SystemInformation.ComputerName.ToString() +
                       "\nUser-Name: " + System.Windows.Forms.SystemInformation.UserName.ToString() +
                        "\nDomain-Name: " + System.Windows.Forms.SystemInformation.UserDomainName.ToString() +
                        "\nAnwender: " + textBox1.Text;
                        // Passed to SendAsync as the user token; the callback does not read it.
                        string key = "Due Invoice V 1.0";

                        System.Net.Mail.MailMessage mailMessage = new System.Net.Mail.MailMessage();
                        System.Net.Mail.MailAddress absender = new System.Net.Mail.MailAddress("registration@vendor.example");
                        mailMessage.IsBodyHtml = false;
                        mailMessage.To.Add("registration@vendor.example");
                        mailMessage.Subject = "Due Invoice V 1.0";
                        mailMessage.From = absender;
                        mailMessage.Body = ANET;

                        //der smtpserver!
                        string host = Environment.GetEnvironmentVariable("SMTP_HOST") ?? "smtp.ionos.de";
                        // A non-numeric SMTP_PORT makes Convert.ToInt32 throw, and the general
                        // catch below reports it.
                        int port = Convert.ToInt32(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "587");
                        System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient(host, port);
                        // The handler is attached before SendAsync so that the completion result
                        // reaches the callback.
                        smtpClient.SendCompleted += new
                         System.Net.Mail.SendCompletedEventHandler(_sendCompletedCallback);
                        System.Net.NetworkCredential networkCredential = new
                         System.Net.NetworkCredential("registration@vendor.example", "<SMTP_PASSWORD>");
                        smtpClient.Credentials = networkCredential;
                        // SendAsync returns immediately. Errors raised while starting the send
                        // land in the catch blocks, and later transfer failures arrive as e.Error
                        // in the callback.
                        smtpClient.SendAsync(mailMessage, key);
                    }
                    else
                    {
                        MessageBox.Show("Bitte geben Sie Ihren Namen ein:", "Name?", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                    }
                }
                else if (tBox_Reg.Text == "#CD-45-MNPQLSZ-FG7-NOPQS-PMCJ*")
                {
                    // The second key registers directly, without sending mail, once a name is
                    // present.
                    if (textBox1.Text != string.Empty)
                    {
                        MessageBox.Show("Vielen Dank für die Registrierung.\nSie können das Produkt nun uneingeschränkt nutzen.",
                        "Vielen Dank für die Registrierung.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // These are the same three registry writes as in the callback; the two
                        // values under SYSTEM are stored verbatim.
                        Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\SYSTEM\\", ".pmcjd",
                        "852852-963963-741741-753-753-951");
                        Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\SYSTEM\\", ".lkmds",
                        "025DCWSAX8520369SXUHMN");
                        Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\ValdeTix\\InvoiceManager\\USER",
                        "Name", textBox1.Text);
                        this.Close();
                        // The owner is cast to Form1, so a name X gives the owner the title "X /
                        // Verbindlichkeiten...".
                        Form1 fr1 = (Form1)this.Owner;
                        fr1.Text = textBox1.Text + " / " + "Verbindlichkeiten...";
                    }
                    else
                    {
                        MessageBox.Show("Bitte geben Sie Ihren Namen ein:", "Name?", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                    }
                }
            }
            catch (System.Net.Mail.SmtpException sEx)
            {
                // SMTP errors thrown while starting the send get an added hint to check the
                // internet connection.
                MessageBox.Show(sEx.Message + "\nBitte überprüfen Sie die Internetverbindung!", "Fehler beim senden...", MessageBoxButtons.OK,
                MessageBoxIcon.Hand);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fehler beim senden...", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Runs when the asynchronous send ends. After an error its message is shown and the form
        /// stays open so the user can click again. Otherwise registration finishes exactly like the
        /// second-key path: registry values, close, owner title.
        /// </summary>
        private void _sendCompletedCallback(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                MessageBox.Show("Der Vorgang wurde Abgebrochen",
                "Vorgang abgebrochen...", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message,
                "Fehler beim senden...", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                MessageBox.Show("Vielen Dank für die Registrierung.\nSie können das Produkt nun uneingeschränkt nutzen.",
                "Vielen Dank für die Registrierung.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\SYSTEM\\", ".pmcjd",
                "852852-963963-741741-753-753-951");
                Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\SYSTEM\\", ".lkmds",
                "025DCWSAX8520369SXUHMN");
                Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\ValdeTix\\InvoiceManager\\USER",
                "Name", textBox1.Text);
                this.Close();
                Form1 fr1 = (Form1)this.Owner;
                fr1.Text = textBox1.Text + " / " + "Verbindlichkeiten...";
            }
        }

        /// <summary>
        /// KeyDown fires before the pressed character enters the text, so a dash is appended when
        /// the length is 3, 6, 14, 18 or 24. Example: after "LCD" the next key sees length 3, "-"
        /// is added and the digit lands at index 4, which builds the pattern
        /// XXX-XX-XXXXXXX-XXX-XXXXX-XXXXX.
        /// </summary>
        private void tBox_Reg_KeyDown(object sender, KeyEventArgs e)
        {
            string key = null;
            key = ((System.Windows.Forms.Keys)e.KeyCode).ToString();

            // Back and Delete skip the insertion, so a dash the user deletes is not re-added by
            // that same keystroke.
            if (key == "Back" || key == "Delete") { }
            else
            {
                if (tBox_Reg.TextLength == 3)
                {
                    tBox_Reg.Text = tBox_Reg.Text + "-";
                    // Moves the caret past the appended dash so the next character is typed at the
                    // end of the text.
                    tBox_Reg.SelectionStart = tBox_Reg.TextLength + 1;
                }

                if (tBox_Reg.TextLength == 6)
                {
                    tBox_Reg.Text = tBox_Reg.Text + "-";
                    tBox_Reg.SelectionStart = tBox_Reg.TextLength + 1;
                }

                if (tBox_Reg.TextLength == 14)
                {
                    tBox_Reg.Text = tBox_Reg.Text + "-";
                    tBox_Reg.SelectionStart = tBox_Reg.TextLength + 1;
                }

                if (tBox_Reg.TextLength == 18)
                {
                    tBox_Reg.Text = tBox_Reg.Text + "-";
                    tBox_Reg.SelectionStart = tBox_Reg.TextLength + 1;
                }

                if (tBox_Reg.TextLength == 24)
                {
                    tBox_Reg.Text = tBox_Reg.Text + "-";
                    tBox_Reg.SelectionStart = tBox_Reg.TextLength + 1;
                }
            }
        }
        private void tBox_Reg_TextChanged(object sender, EventArgs e)
        {
            // A key is only judged at its full 30 characters; any shorter text hides both images.
            if (tBox_Reg.TextLength == 30)
            {
                if (tBox_Reg.Text == "LCD-45-MNPQLSZ-FG7-NOPQS-PMCJD")
                {
                    pBoxOk.Visible = true;
                    pBoxNo.Visible = false;
                    // A height of 197 reveals the name box and button, which sit below the
                    // 142-pixel height used otherwise.
                    this.Height = 197; // Programm Höhe wird etwas Vergrößert....
                    textBox1.Focus();
                    RegButton.Text = "Senden";
                }
                else if (tBox_Reg.Text == "#CD-45-MNPQLSZ-FG7-NOPQS-PMCJ*")
                {
                    pBoxOk.Visible = true;
                    pBoxNo.Visible = false;
                    this.Height = 197; // Programm Höhe wird etwas Vergrößert....
                    textBox1.Focus();
                    // The caption tells the user whether a click sends mail ("Senden") or
                    // registers directly ("Ok").
                    RegButton.Text = "Ok";
                }
                else
                {
                    pBoxOk.Visible = false;
                    pBoxNo.Visible = true;
                    // A wrong full-length key shows the no image and keeps the name row hidden, so
                    // it cannot be submitted from here.
                    this.Height = 142;
                }
            }
            else
            {
                pBoxOk.Visible = false;
                pBoxNo.Visible = false;
                this.Height = 142;
            }
        }

        /// <summary>
        /// Each tick adds 0.1 opacity, so the fade from 0 takes about ten ticks (about one second
        /// at the default 100 ms interval), after which the timer stops itself.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (this.Opacity >= 1) { this.timer1.Enabled = false; }
            else { this.Opacity += 0.1; }
        }

        private void bnt_Hilfe_Click(object sender, EventArgs e)
        {
            FrmHelp frmHelp = null;
            // The help text is read from the MyRes resources of the entry assembly under the key
            // rgProduktRegistrieren.
            var rm = new ResourceManager("InvoiceBook.MyRes", Assembly.GetEntryAssembly());
            frmHelp = new FrmHelp();
            frmHelp._hlpTextTwo(rm.GetString("rgProduktRegistrieren"), 4, 2);
            frmHelp.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // after the dialog returns.
            frmHelp.Dispose();
        }
    }
}
