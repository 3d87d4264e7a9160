using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using netDumbster.smtp;
using Xunit;

namespace InvoiceBook.Tests
{
	public class FeedBackTests
	{
		// Sends the feedback from a dialog opened on the main window; the mail setting points at port.
		static bool Send(int port, string expectedBox, Action<FeedBack> fill, Action<FeedBack> afterBox)
		{
			Environment.SetEnvironmentVariable("SMTP_HOST", "127.0.0.1");
			Environment.SetEnvironmentVariable("SMTP_PORT", port.ToString());
			var main = new Form1();
			main.Show();
			bool boxShown = false;
			Ui.Open<FeedBack>(main, "feedBackToolStripMenuItem", f => Ui.Get<bool>(f, "_windowClose"), form =>
			{
				fill(form);
				Ui.OnBox(expectedBox, () => { boxShown = true; afterBox(form); });
				Ui.Get<Button>(form, "bnt_Sent").PerformClick();
			});
			main.Close();
			return boxShown;
		}

		[Fact]
		public void TheAnswersAreMailedAndTheFormFadesOut()
		{
			using (var server = SimpleSmtpServer.Start())
			{
				bool sent = Send(server.Configuration.Port, "Feedback wurde erfolgreich versendet...", form =>
				{
					Ui.Get<ComboBox>(form, "cB_Auswahl").SelectedIndex = 1;
					Ui.Get<RadioButton>(form, "rB_3").PerformClick();
					Ui.Get<RadioButton[]>(form, "_radioButton")[5].PerformClick();
					Ui.Get<RichTextBox>(form, "rTBox").Text = "Drucken klappt gut.";
				}, form => { });

				Assert.True(sent);
				Assert.Equal(1, server.ReceivedEmailCount);
				var mail = server.ReceivedEmail[0];
				Assert.Equal("Ich bin ganz zufrieden damit, aber es könnte verbessert werden.", mail.Subject);
				string body = mail.MessageParts[0].BodyData;
				Assert.Contains("Auswahltext: Rechnung drucken", body);
				Assert.Contains("Meldung:\n\nDrucken klappt gut.", body);
				Assert.Contains("Schulnote: 5", body);
				Assert.Contains("Computer-Name: " + SystemInformation.ComputerName, body);
				Assert.Contains("User-Name: " + SystemInformation.UserName, body);
			}
		}

		[Fact]
		public void WithNoMailServerTheErrorShowsAndTheFormStaysUntilCancelled()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			bool stayed = false;

			bool error = Send(port, "Fehler beim senden...", form => { }, form =>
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
