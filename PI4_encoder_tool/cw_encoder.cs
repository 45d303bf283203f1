using System;
using System.Collections.Generic;
using System.Text;

namespace PI4_encoder_tool
{
	/// <summary>
	/// Morse for the CW part of the sequence, at 12 WPM: a dot is one unit, a dash three, one unit
	/// inside a character, three between characters and seven between words.
	/// </summary>
	public class cw_encoder
	{
		private static readonly Dictionary<char, string> morse = new Dictionary<char, string>
		{
			{'A', ".-"}, {'B', "-..."}, {'C', "-.-."}, {'D', "-.."}, {'E', "."}, {'F', "..-."},
			{'G', "--."}, {'H', "...."}, {'I', ".."}, {'J', ".---"}, {'K', "-.-"}, {'L', ".-.."},
			{'M', "--"}, {'N', "-."}, {'O', "---"}, {'P', ".--."}, {'Q', "--.-"}, {'R', ".-."},
			{'S', "..."}, {'T', "-"}, {'U', "..-"}, {'V', "...-"}, {'W', ".--"}, {'X', "-..-"},
			{'Y', "-.--"}, {'Z', "--.."},
			{'0', "-----"}, {'1', ".----"}, {'2', "..---"}, {'3', "...--"}, {'4', "....-"},
			{'5', "....."}, {'6', "-...."}, {'7', "--..."}, {'8', "---.."}, {'9', "----."},
			{'/', "-..-."}, {'?', "..--.."}, {'.', ".-.-.-"}, {',', "--..--"}, {'=', "-...-"},
			{'-', "-....-"}, {'+', ".-.-."}
		};

		/// <summary>
		/// True when the message has something to send and every character is one that the CW
		/// part can send.
		/// </summary>
		public static bool validMessages(string message)
		{
			if (message.Trim().Length == 0)
				return false;
			foreach (char c in message)
			{
				if (c != ' ' && !morse.ContainsKey(c))
					return false;
			}
			return true;
		}

		/// <summary>
		/// One character a unit: '1' key down, '0' key up; the key up after the last element is
		/// left out.
		/// </summary>
		internal static string keying(string message)
		{
			StringBuilder units = new StringBuilder();
			foreach (char c in message)
			{
				if (c == ' ')
				{
					// With the three units after the character before, seven between words.
					units.Append("0000");
					continue;
				}
				foreach (char element in morse[c])
					units.Append(element == '.' ? "10" : "1110");
				units.Append("00");
			}
			return units.ToString().TrimEnd('0');
		}
	}
}
