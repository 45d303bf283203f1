/*
 * Checks the encoder's sampled output against timings. Signal.Tone reads the frequency in a time
 * window, and Signal.Pi4Tones maps a symbol 0–3 to its tone. The asserted layout of a minute is
 * 146 PI4 symbols of 1/6 s from second 0, then silence to second 25, then CW in units of 0.1 s,
 * then silence for 0.5 s, then an 800 Hz carrier until second 59.5, then silence. Key-down is 800
 * Hz. The cases show key-up at 800 plus the keying style, or silence when the style is 0.
 */
using System.Linq;
using PI4_encoder_tool;
using Xunit;

namespace PI4_transmit.Tests
{
	public class EncoderTests
	{
		// The worked example of the mode's specification: OZ7IGY.
		static readonly int[] oz7igy = (
			"2,0,1,0,0,3,3,3,3,2,3,2,1,2,1,2,0,3,2,2,0,3,2,2,0,1,1,0,0,1,3,1,3,0,2,1,1,3,3,1,2,0,1,3,2,1,3,3,3,2," +
			"1,2,3,1,2,1,1,0,3,2,0,2,0,0,1,3,3,1,3,2,3,2,3,0,2,0,0,2,1,3,3,3,1,2,3,0,0,3,0,2,3,2,1,0,2,0,2,1,0,0," +
			"1,1,0,2,0,2,2,3,3,2,2,2,2,3,1,0,0,1,3,3,0,1,3,1,2,1,3,0,3,0,3,0,1,2,2,0,2,3,1,3,2,0,0,2,1,1")
			.Split(',').Select(int.Parse).ToArray();

		/// <summary>
		/// The encoder fills an out array of seconds × 12000 samples, starting at the given second
		/// of the minute.
		/// </summary>
		static double[] generate(int startPoint, int seconds, string pi4, string cw, int keyingStyle)
		{
			double[] x;
			new PI4_enc(startPoint).generate(seconds, pi4, cw, keyingStyle, out x);
			return x;
		}

		[Fact]
		public void Pi4PartCarriesTheWorkedExampleSymbolBySymbol()
		{
			double[] x = generate(0, 25, "OZ7IGY", "E", 0);
			// Symbol k spans k/6 to (k+1)/6 s; for example, k = 6 covers 1.0–1.167 s, and all 146
			// symbols end near 24.33 s.
			for (int k = 0; k < 146; k++)
				Assert.Equal(Signal.Pi4Tones[oz7igy[k]], Signal.Tone(x, k / 6.0, (k + 1) / 6.0));
			// Every sample must stay within the range a sound device or wav writer takes, ±1.
			Assert.True(x.All(s => s >= -1 && s <= 1));
		}

		[Fact]
		public void SequenceFromSecond55StandsAtItsTimes()
		{
			// As the wav file of 1 minute: 65 s from second 55. The CW "OZ7IGY" is 75 units long.
			double[] x = generate(55, 65, "OZ7IGY", "OZ7IGY", -250);
			Assert.Equal(65 * 12000, x.Length);
			// From second 55, t = 5.0 s is second 0 of the next minute, so the carrier ends at 4.5
			// s (second 59.5) and the PI4 part starts at 5.0 s.
			Assert.Equal(800, Signal.Tone(x, 0, 0.1));
			Assert.Equal(800, Signal.Tone(x, 4.4, 4.5));
			Assert.Equal(0, Signal.Tone(x, 4.5, 5.0));
			Assert.Equal(Signal.Pi4Tones[oz7igy[0]], Signal.Tone(x, 5.0, 5.0 + 1 / 6.0));
			Assert.Equal(Signal.Pi4Tones[oz7igy[145]], Signal.Tone(x, 5.0 + 145 / 6.0, 5.0 + 146 / 6.0));
			Assert.Equal(0, Signal.Tone(x, 5.0 + 146 / 6.0, 30.0));
			Assert.Equal(800, Signal.Tone(x, 30.0, 30.3));
			// With style −250 the key-up tone is 800 − 250 = 550 Hz, here the first gap inside
			// "O".
			Assert.Equal(550, Signal.Tone(x, 30.3, 30.4));
			Assert.Equal(800, Signal.Tone(x, 37.4, 37.5));
			Assert.Equal(0, Signal.Tone(x, 37.5, 38.0));
			// At 64.5 s, which is second 59.5, the carrier stops for the rest of the buffer.
			Assert.Equal(800, Signal.Tone(x, 38.0, 64.5));
			Assert.Equal(0, Signal.Tone(x, 64.5, 65.0));
		}

		[Theory]
		[InlineData(0, 0)]
		[InlineData(-250, 550)]
		public void CwKeysUpAsTheKeyingStyleSays(int keyingStyle, double keyUp)
		{
			// "ET E": dot, 3 units up, dash, 7 units up between the words, dot.
			double[] x = generate(0, 28, "A", "ET E", keyingStyle);
			Assert.Equal(800, Signal.Tone(x, 25.0, 25.1));
			// The dot spans 25.0–25.1 s, one unit, and the three-unit letter gap runs to 25.4 s.
			Assert.Equal(keyUp, Signal.Tone(x, 25.1, 25.4));
			Assert.Equal(800, Signal.Tone(x, 25.4, 25.7));
			Assert.Equal(keyUp, Signal.Tone(x, 25.7, 26.4));
			Assert.Equal(800, Signal.Tone(x, 26.4, 26.5));
			Assert.Equal(0, Signal.Tone(x, 26.5, 27.0));
			Assert.Equal(800, Signal.Tone(x, 27.0, 28.0));
		}

		[Fact]
		public void CwNeverRunsPast59AndAHalfSeconds()
		{
			// 24 zeros are 52.8 s of CW from second 25; 59.1 s falls between two dashes.
			double[] x = generate(0, 60, "A", new string('0', 24), -400);
			// The key-up tone of 800 − 400 = 400 Hz at 59.1 s shows the CW is still running there,
			// and the silence from 59.5 s shows it is cut off.
			Assert.Equal(400, Signal.Tone(x, 59.1, 59.2));
			Assert.Equal(0, Signal.Tone(x, 59.5, 60.0));
		}

		[Fact]
		public void ValidMessagesTakesOnlyWhatTheCwCanSend()
		{
			Assert.True(cw_encoder.validMessages("OZ7IGY JO55WM"));
			// Accepted characters include "/", "?", ".", ",", "=", "-" and "+"; the cases reject
			// lowercase, "!", an empty string and one of only spaces.
			Assert.True(cw_encoder.validMessages("E/P ?.,=-+"));
			Assert.False(cw_encoder.validMessages(""));
			Assert.False(cw_encoder.validMessages("   "));
			Assert.False(cw_encoder.validMessages("OZ7IGY!"));
			Assert.False(cw_encoder.validMessages("oz7igy"));
		}
	}
}
