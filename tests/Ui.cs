using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InvoiceBook.Tests
{
	/// <summary>Reaches the forms' designer fields and handlers, and answers modal windows from a timer.</summary>
	static class Ui
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		public static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, All).GetValue(o);
		}

		public static object Call(object o, string method, params object[] args)
		{
			return o.GetType().GetMethod(method, All).Invoke(o, args);
		}

		public static T Find<T>(Control root, Func<T, bool> match) where T : Control
		{
			foreach (Control c in root.Controls)
			{
				T hit = c as T != null && match((T)c) ? (T)c : Find(c, match);
				if (hit != null)
					return hit;
			}
			return null;
		}

		public static void German()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		}

		/// <summary>Once a visible form that matches is open, runs act on it; dispose the timer to stop waiting.</summary>
		public static System.Windows.Forms.Timer OnOpen(Func<Form, bool> match, Action<Form> act)
		{
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.Visible && match(f))
					{
						timer.Dispose();
						act(f);
						return;
					}
				}
			};
			timer.Start();
			return timer;
		}

		/// <summary>Opens a dialog from the main window's menu, as a user does, and runs act on it once shown; dispose the timer if it never shows.</summary>
		public static System.Windows.Forms.Timer Open<T>(Form1 main, string menu, Func<T, bool> ready, Action<T> act) where T : Form
		{
			var timer = OnOpen(f => f is T && ready((T)f), f => act((T)f));
			Get<ToolStripMenuItem>(main, menu).PerformClick();
			return timer;
		}

		/// <summary>Once a message box with this caption shows, runs act and closes it.</summary>
		public static void OnBox(string caption, Action act)
		{
			OnOpen(f => f.Text == caption, f => { act(); f.Close(); });
		}
	}
}
