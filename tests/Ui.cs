using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share the program's static setup and one sound device: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PI4_transmit.Tests
{
	static class Ui
	{
		public static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true).Single();
		}

		public static ToolStripMenuItem Menu(Form form, string name)
		{
			return form.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
				.SelectMany(menu => menu.DropDownItems.OfType<ToolStripMenuItem>().Concat(new[] { menu }))
				.Single(item => item.Name == name);
		}

		/// <summary>Runs the message loop until the condition holds; false after the time.</summary>
		public static bool Until(Func<bool> condition, double seconds)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(seconds);
			while (!condition())
			{
				if (DateTime.UtcNow > end)
					return false;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		/// <summary>
		/// Clicks a menu item that opens a modal dialog of type T, hands the open dialog to the
		/// action from inside its own message loop, and returns once the dialog has closed.
		/// </summary>
		public static void WithDialog<T>(ToolStripMenuItem item, Action<T> action) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
			Exception failure = null;
			timer.Tick += (s, e) =>
			{
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (dialog == null)
					return;
				timer.Stop();
				try { action(dialog); }
				catch (Exception ex) { failure = ex; }
				dialog.Close();
			};
			timer.Start();
			item.PerformClick();
			timer.Dispose();
			if (failure != null)
				throw failure;
		}
	}
}
