using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace InvoiceBook.Tests
{
	public class HelpTests
	{
		// The dialogs read their help from the entry assembly, so the program runs as itself,
		// in a domain of its own, driven from its main window once it is idle.
		[Fact]
		public void TheProgramStartsAndF1AndTheHelpButtonOpenEachDialogsHelp()
		{
			string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(HelpTests).Assembly.CodeBase).LocalPath), "InvoiceBook.exe");
			var domain = AppDomain.CreateDomain("InvoiceBook", null,
				new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(exe), ConfigurationFile = exe + ".config" });
			domain.DoCallBack(RunningProgram.OpenEveryHelp);
			domain.ExecuteAssembly(exe);
			var seen = (string[])domain.GetData("help");
			var title = (string)domain.GetData("title");
			AppDomain.Unload(domain);

			Assert.Equal("Verbindlichkeiten...", title);
			Assert.Equal(8, seen.Length);
			foreach (var expected in new[] { "1.5 Liste der fälligen", "4.2 Produkt registrieren", "4.3 FeedBack", "3.4 Kennwort ändern" })
				Assert.Equal(2, Array.FindAll(seen, s => s.StartsWith("Hilfe - Kapitel " + expected)).Length);
		}
	}

	static class RunningProgram
	{
		public static void OpenEveryHelp()
		{
			Application.Idle += OnFirstIdle;
		}

		static void OnFirstIdle(object sender, EventArgs e)
		{
			Application.Idle -= OnFirstIdle;
			var main = (Form1)Application.OpenForms[0];
			var seen = new List<string>();
			AppDomain.CurrentDomain.SetData("title", main.Text);
			foreach (var menu in new[] { "rgListeToolStripMenuItem", "registrierenToolStripMenuItem", "feedBackToolStripMenuItem", "kennwortToolStripMenuItem" })
			{
				// FeedBack ignores a close while it fades in, so it is answered once faded in.
				Ui.Open<Form>(main, menu, f => f.Owner == main && !(f is FeedBack && !Ui.Get<bool>(f, "_windowClose")), dialog =>
				{
					foreach (bool f1 in new[] { true, false })
					{
						Ui.OnOpen(f => f is FrmHelp, help => { seen.Add(help.Text + " " + Ui.Get<RichTextBox>(help, "rTBox_Hilfe").Text); help.Close(); });
						if (f1)
							Ui.Call(dialog, "OnKeyDown", new KeyEventArgs(Keys.F1));
						else
							Ui.Get<Button>(dialog, "bnt_Hilfe").PerformClick();
					}
					dialog.Close();
				});
			}
			AppDomain.CurrentDomain.SetData("help", seen.ToArray());
			main.Close();
		}
	}
}
