/*
 * Tests of the feedback dialog opened from the main window's menu. Send points the mail host and
 * port at localhost through environment variables, fills the form, presses send and answers
 * whichever result box appears. FreePort picks a loopback port. The first test starts a Python
 * mail server there and checks the mail it prints. The second leaves the port unused, so sending
 * fails.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace InvoiceBook.Tests
{
	public class FeedBackTests
	{
		const string Sent = "Feedback wurde erfolgreich versendet...", Error = "Fehler beim senden...";

		// Sends the feedback from a dialog opened on the main window; the mail setting points at port.
		// Whichever box answers is closed; a box other than the expected one cancels the form.
		static bool Send(int port, string expectedBox, Action<FeedBack> fill, Action<FeedBack> afterBox)
		{
			Environment.SetEnvironmentVariable("SMTP_HOST", "localhost");
			Environment.SetEnvironmentVariable("SMTP_PORT", port.ToString());
			var main = new Form1();
			main.Show();
			bool boxShown = false;
			// The form is only acted on once its _windowClose flag reads true.
			Ui.Open<FeedBack>(main, "feedBackToolStripMenuItem", f => Ui.Get<bool>(f, "_windowClose"), form =>
			{
				fill(form);
				Ui.OnOpen(f => f.Text == Sent || f.Text == Error, f =>
				{
					boxShown = f.Text == expectedBox;
					if (boxShown)
						afterBox(form);
					f.Close();
					// When the wrong box appeared, cancelling closes the form so the modal call
					// returns and the assertion fails instead of hanging.
					if (!boxShown)
						Ui.Get<Button>(form, "bnt_Abbrechen").PerformClick();
				});
				Ui.Get<Button>(form, "bnt_Sent").PerformClick();
			});
			main.Close();
			return boxShown;
		}

		/// <summary>
		/// Port 0 lets the system pick a free port. The listener is stopped at once, leaving the
		/// port for the server or, in the error test, unanswered.
		/// </summary>
		static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		[Fact]
		public void TheAnswersAreMailedOverTlsWithTheSetPasswordAndTheFormFadesOut()
		{
			// The mail stand-in takes mail only after STARTTLS and a login with SMTP_PASSWORD.
			int port = FreePort();
			Environment.SetEnvironmentVariable("SMTP_PASSWORD", "Kennwort aus der Einstellung");
			var server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "../../../../stubs/mailserver.py " + port)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
			});
			bool sent;
			try
			{
				// Waiting for the server's first line ensures it accepts connections before
				// anything is sent.
				Assert.Equal("listening", server.StandardOutput.ReadLine());
				sent = Send(port, Sent, form =>
				{
					Ui.Get<ComboBox>(form, "cB_Auswahl").SelectedIndex = 1;
					Ui.Get<RadioButton>(form, "rB_3").PerformClick();
					Ui.Get<RadioButton[]>(form, "_radioButton")[5].PerformClick();
					Ui.Get<RichTextBox>(form, "rTBox").Text = "Drucken klappt gut.";
				}, form => { });
			}
			finally
			{
				server.Kill();
			}
			// Reading to the end after Kill collects all the server printed. Line ends become \n
			// for the Contains checks.
			string mail = server.StandardOutput.ReadToEnd().Replace("\r\n", "\n");

			Assert.True(sent);
			Assert.Contains("Subject: Ich bin ganz zufrieden damit, aber es könnte verbessert werden.\n", mail);
			Assert.Contains("Auswahltext: Rechnung drucken", mail);
			Assert.Contains("Meldung:\n\nDrucken klappt gut.", mail);
			Assert.Contains("Schulnote: 5", mail);
			Assert.Contains("Computer-Name: " + SystemInformation.ComputerName, mail);
			Assert.Contains("User-Name: " + SystemInformation.UserName, mail);
		}

		[Fact]
		public void WithNoMailServerTheErrorShowsAndTheFormStaysUntilCancelled()
		{
			bool stayed = false;

			bool error = Send(FreePort(), Error, form => { }, form =>
				Ui.OnOpen(f => f == form, f =>
				{
					stayed = true;
					Ui.Get<Button>(form, "bnt_Abbrechen").PerformClick();
				}));

			Assert.True(error);
			Assert.True(stayed);
		}
	}
}
