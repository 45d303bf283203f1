/*
 * Builds a help window in code: a read-only, vertically scrolling text box fills the form and
 * shows the assembly's embedded resource Helps.help.txt, with a Close button docked under it. The
 * text is split on both CRLF and LF, so either line ending gives separate lines.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Helps
{
	/// <summary>
	/// Shows the program's help text, the embedded resource Helps.help.txt.
	/// </summary>
	public class EmbeddedHelp : Form
	{
		private TextBox textBox_help;
		private Button button_close;

		public EmbeddedHelp()
		{
			textBox_help = new TextBox();
			textBox_help.Name = "textBox_help";
			textBox_help.Multiline = true;
			textBox_help.ReadOnly = true;
			textBox_help.ScrollBars = ScrollBars.Vertical;
			textBox_help.Dock = DockStyle.Fill;
			// The manifest name must match the embedded file exactly; if it does not, the stream
			// is null and the reader cannot be built.
			using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Helps.help.txt")))
				textBox_help.Lines = reader.ReadToEnd().Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
			// Clears the selection and puts the caret at the start, so the text is not shown
			// highlighted when the box gets focus.
			textBox_help.Select(0, 0);

			button_close = new Button();
			button_close.Name = "button_close";
			button_close.Text = "&Close";
			button_close.DialogResult = DialogResult.Cancel;
			button_close.Dock = DockStyle.Bottom;

			// Docking runs from the last-added control, so the button takes the bottom strip first
			// and the text box fills what remains.
			Controls.Add(textBox_help);
			Controls.Add(button_close);
			// Enter and Escape both trigger the Cancel button, which closes a dialog opened with
			// ShowDialog.
			AcceptButton = button_close;
			CancelButton = button_close;
			ClientSize = new Size(520, 400);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "PI4-TX help";
		}
	}
}
