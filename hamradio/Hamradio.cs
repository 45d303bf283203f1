using System;
using System.Windows.Forms;
using pi4_parameters;

namespace hamradio
{
	public class Hamradio
	{
		/// <summary>
		/// Lets a PI4 character (in either case, the box turns it upper) or an editing key through
		/// and swallows any other key.
		/// </summary>
		public static bool isValidPI4Key(KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && pi4Consts.characters.IndexOf(char.ToUpperInvariant(e.KeyChar)) < 0)
				e.Handled = true;
			return !e.Handled;
		}

		/// <summary>
		/// The text escaped for a URL query value: a space becomes %20 and '/' becomes %2F.
		/// </summary>
		public static string urlSafeStr(string text)
		{
			return Uri.EscapeDataString(text);
		}
	}
}
