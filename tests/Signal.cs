using System;
using System.Linq;

namespace PI4_transmit.Tests
{
	/// <summary>
	/// Reads a sampled signal back: which of the sequence's tones sounds in a stretch of it.
	/// </summary>
	static class Signal
	{
		public const int Rate = 12000;

		// The four PI4 tones around the 800 Hz carrier, and the two FSK key-up tones.
		public static readonly double[] Pi4Tones = { 682.8125, 917.1875, 1151.5625, 1385.9375 };
		static readonly double[] tones = Pi4Tones.Concat(new double[] { 400, 550, 800 }).ToArray();

		static double power(double[] x, int from, int to, double f)
		{
			double coeff = 2 * Math.Cos(2 * Math.PI * f / Rate), s1 = 0, s2 = 0;
			for (int n = from; n < to; n++)
			{
				double s0 = x[n] + coeff * s1 - s2;
				s2 = s1;
				s1 = s0;
			}
			return s1 * s1 + s2 * s2 - coeff * s1 * s2;
		}

		/// <summary>The tone of the stretch from second a to second b, or 0 for no signal.</summary>
		public static double Tone(double[] x, double a, double b)
		{
			int from = (int)Math.Round(a * Rate), to = (int)Math.Round(b * Rate);
			if (Enumerable.Range(from, to - from).All(n => x[n] == 0))
				return 0;
			return tones.OrderByDescending(f => power(x, from, to, f)).First();
		}
	}
}
