/*
 * Tests of the password dialog that preserve the registry value it works on. The constructor reads
 * the key path and value name from a fresh dialog. It records whether the top key existed and the
 * old value, then deletes the key so each test starts without a password. Dispose restores that
 * state. Submit drives the dialog through the menu and asserts the box with the given caption
 * appeared.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace InvoiceBook.Tests
{
	public class PasswordTests : IDisposable
	{
		readonly string path, name, top, before;
		readonly bool topExisted;
		readonly Form1 main = new Form1();

		public PasswordTests()
		{
			using (var form = new CodeChanging())
			{
				path = Ui.Get<string>(form, "_registryPfad");
				name = Ui.Get<string>(form, "_registrySchluessel");
			}
			// Only the first path segment is kept, e.g. "A\B\C" gives "A". If it did not exist
			// before, Dispose removes the whole tree.
			top = path.Split('\\')[0];
			topExisted = Registry.CurrentUser.OpenSubKey(top) != null;
			before = (string)Registry.GetValue(@"HKEY_CURRENT_USER\" + path, name, null);
			// With false, a missing key throws nothing.
			Registry.CurrentUser.DeleteSubKey(path, false);
			main.Show();
		}

		public void Dispose()
		{
			main.Close();
			// Exactly one earlier state is restored: no top key, a stored value, or no value at
			// that path.
			if (!topExisted)
				Registry.CurrentUser.DeleteSubKeyTree(top, false);
			else if (before != null)
				Registry.SetValue(@"HKEY_CURRENT_USER\" + path, name, before);
			else
				Registry.CurrentUser.DeleteSubKey(path, false);
		}

		string Stored()
		{
			return (string)Registry.GetValue(@"HKEY_CURRENT_USER\" + path, name, null);
		}

		// Opens the password dialog, fills it in, presses OK and answers the box with that caption.
		void Submit(string old, string first, string second, bool disable, string caption, Action<CodeChanging> after = null)
		{
			bool boxShown = false;
			Ui.Open<CodeChanging>(main, "kennwortToolStripMenuItem", f => true, form =>
			{
				Ui.Get<CheckBox>(form, "chk_NoKennwort").Checked = disable;
				Ui.Get<TextBox>(form, "text_PW_Old").Text = old;
				Ui.Get<TextBox>(form, "text_PW_1").Text = first;
				Ui.Get<TextBox>(form, "text_PW_2").Text = second;
				// The watcher is registered before OK, because the click shows the box modally and
				// returns only after the timer has closed it.
				Ui.OnBox(caption, () => boxShown = true);
				Ui.Get<Button>(form, "bnt_Ok").PerformClick();
				if (after != null)
					after(form);
				form.Close();
			});
			Assert.True(boxShown, caption);
		}

		bool OldPasswordAsked()
		{
			bool asked = false;
			Ui.Open<CodeChanging>(main, "kennwortToolStripMenuItem", f => true, form =>
			{
				// An enabled old-password box is taken to mean a password is stored.
				asked = Ui.Get<TextBox>(form, "text_PW_Old").Enabled;
				form.Close();
			});
			return asked;
		}

		[Fact]
		public void APasswordIsSetChangedAndDisabled()
		{
			Assert.False(OldPasswordAsked());
			Submit("", "Geheim1", "Geheim1", false, "Kennwort gesetzt!");
			string first = Stored();
			Assert.NotNull(first);
			// The stored value differs from the typed password.
			Assert.NotEqual("Geheim1", first);

			Assert.True(OldPasswordAsked());
			Submit("Geheim1", "Neu2", "Neu2", false, "Kennwort gesetzt!");
			Assert.NotEqual(first, Stored());

			Submit("Neu2", "", "", true, "Kennwort deaktiviert...");
			// Disabling removes the key itself, not just the value.
			Assert.Null(Registry.CurrentUser.OpenSubKey(path));
			Assert.False(OldPasswordAsked());
		}

		[Fact]
		public void WrongOldPasswordsAndMismatchedConfirmationsAreRefused()
		{
			Submit("", "Geheim1", "Geheim1", false, "Kennwort gesetzt!");
			string stored = Stored();

			Submit("geheim1", "Neu2", "Neu2", false, "Eingabe nicht korrekt!",
				form => Assert.Equal("", Ui.Get<TextBox>(form, "text_PW_Old").Text));
			Submit("Geheim1", "Neu2", "Neu3", false, "Eingabe wiederholen...", form =>
			{
				Assert.Equal("", Ui.Get<TextBox>(form, "text_PW_1").Text);
				Assert.Equal("", Ui.Get<TextBox>(form, "text_PW_2").Text);
			});
			Submit("Falsch", "", "", true, "Eingabe nicht korrekt!");
			Assert.Equal(stored, Stored());
		}

		[Fact]
		public void EnterMovesToTheNextBoxAndSubmitsFromTheLast()
		{
			bool refused = false;
			Ui.Open<CodeChanging>(main, "kennwortToolStripMenuItem", f => true, form =>
			{
				var old = Ui.Get<TextBox>(form, "text_PW_Old");
				var first = Ui.Get<TextBox>(form, "text_PW_1");
				var second = Ui.Get<TextBox>(form, "text_PW_2");
				Ui.Call(form, "text_PW_Old_KeyPress", old, new KeyPressEventArgs('\r'));
				Assert.Same(first, form.ActiveControl);
				Ui.Call(form, "text_PW_1_KeyPress", first, new KeyPressEventArgs('\r'));
				Assert.Same(second, form.ActiveControl);
				first.Text = "a";
				second.Text = "b";
				Ui.OnBox("Eingabe wiederholen...", () => refused = true);
				Ui.Call(form, "text_PW_2_KeyPress", second, new KeyPressEventArgs('\r'));
				form.Close();
			});
			Assert.True(refused);
		}
	}
}
