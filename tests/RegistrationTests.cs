/*
 * Tests of the registration and info dialogs that must leave the registry unchanged. Tree renders
 * a key, its values and all subkeys recursively into one string, so a snapshot of
 * HKEY_CURRENT_USER can be compared afterwards. Type sends each character through the key box's
 * KeyDown handler before appending it. The second test checks the info label, dragging by the
 * title, and the error box after the clicks.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace InvoiceBook.Tests
{
	// Registration is a licence check: these tests type only keys that it refuses.
	public class RegistrationTests
	{
		static string Tree(RegistryKey key)
		{
			var text = new StringBuilder(key.Name);
			foreach (string value in key.GetValueNames())
				text.Append('|').Append(value).Append('=').Append(key.GetValue(value));
			foreach (string sub in key.GetSubKeyNames())
				using (var child = key.OpenSubKey(sub))
					text.Append('\n').Append(Tree(child));
			return text.ToString();
		}

		// Types the characters one by one, as the key box sees them: KeyDown first, then the character.
		static void Type(RegEditForm form, TextBox box, string keys)
		{
			foreach (char c in keys)
			{
				// Casting a char to Keys fits uppercase letters and digits, whose key codes equal
				// their ASCII codes.
				Ui.Call(form, "tBox_Reg_KeyDown", box, new KeyEventArgs((Keys)c));
				box.AppendText(c.ToString());
			}
		}

		[Fact]
		public void AWrongKeyIsMarkedAndRegistersNothing()
		{
			var main = new Form1();
			main.Show();
			string registry = Tree(Registry.CurrentUser);
			string key = null;
			bool shortMarked = true, wrongMarked = false, okMarked = true, boxShown = false;
			// This watcher records and closes any name, thanks or error box for the whole test and
			// is disposed at the end.
			var anyBox = Ui.OnOpen(f => f.Text == "Name?" || f.Text.StartsWith("Vielen Dank") || f.Text.StartsWith("Fehler"), f => { boxShown = true; f.Close(); });
			Ui.Open<RegEditForm>(main, "registrierenToolStripMenuItem", f => !Ui.Get<Timer>(f, "timer1").Enabled, form =>
			{
				var box = Ui.Get<TextBox>(form, "tBox_Reg");
				// Twenty-four characters: the key is one short, so no mark may show yet. The 25th
				// makes the box read XYZ-99-AAAAAAA-BBB-CCCCC-DDDDD, with hyphens between groups
				// of 3, 2, 7, 3, 5 and 5.
				Type(form, box, "XYZ99AAAAAAABBBCCCCCDDDD");
				shortMarked = Ui.Get<PictureBox>(form, "pBoxNo").Visible || Ui.Get<PictureBox>(form, "pBoxOk").Visible;
				Type(form, box, "D");
				key = box.Text;
				wrongMarked = Ui.Get<PictureBox>(form, "pBoxNo").Visible;
				okMarked = Ui.Get<PictureBox>(form, "pBoxOk").Visible;
				Ui.Get<TextBox>(form, "textBox1").Text = "Erika Muster";
				Ui.Get<Button>(form, "RegButton").PerformClick();
				Application.DoEvents();
				form.Close();
			});
			main.Close();
			anyBox.Dispose();

			Assert.Equal("XYZ-99-AAAAAAA-BBB-CCCCC-DDDDD", key);
			Assert.False(shortMarked);
			Assert.True(wrongMarked);
			Assert.False(okMarked);
			Assert.False(boxShown);
			Assert.Equal("Verbindlichkeiten...", main.Text);
			Assert.Equal(registry, Tree(Registry.CurrentUser));
		}

		[Fact]
		public void InfoFadesInShowsUnregisteredMovesWithTheTitleAndFadesOut()
		{
			var main = new Form1();
			main.Show();
			string label = null;
			Point moved = Point.Empty;
			bool browserError = false;
			Ui.Open<FormInfo>(main, "infoToolStripMenuItem", f => !Ui.Get<Timer>(f, "timer1").Enabled && f.Opacity == 1, form =>
			{
				var title = Ui.Get<Label>(form, "RegisterLabel");
				label = title.Text;
				Point start = form.Location;
				var mouse = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
				Cursor.Position = new Point(start.X + 100, start.Y + 20);
				Ui.Call(title, "OnMouseDown", mouse);
				Cursor.Position = new Point(start.X + 140, start.Y + 50);
				Ui.Call(title, "OnMouseMove", mouse);
				Ui.Call(title, "OnMouseUp", mouse);
				moved = new Point(form.Location.X - start.X, form.Location.Y - start.Y);

				Ui.OnBox("Fehler in der Anwendung...", () => browserError = true);
				Ui.Call(Ui.Get<PictureBox>(form, "pictureBox1"), "OnClick", EventArgs.Empty);
				Ui.Call(Ui.Get<Label>(form, "label1"), "OnClick", EventArgs.Empty);
			});
			main.Close();

			Assert.Equal("Registriert für: Unregistriert", label);
			// The form follows the cursor's travel between down and move: 140−100=40 and 50−20=30.
			Assert.Equal(new Point(40, 30), moved);
			Assert.True(browserError);
		}
	}
}
