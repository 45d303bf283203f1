/*
 * Writes signals with wavOut.wavWrite and reads back the 44-byte header and the 16-bit samples.
 * The header must show mono at the encoder's 12000 Hz rate with sizes that match the data length.
 */
using System.IO;
using PI4_encoder_tool;
using wavFileOutput;
using Xunit;

namespace PI4_transmit.Tests
{
	public class WavTests
	{
		[Fact]
		public void OneMinuteWavFileHolds65SecondsAt12000HzMono()
		{
			// As Form_generateWav joins them for 1 minute from the start second 55.
			string file = Path.GetTempFileName();
			PI4_enc pe = new PI4_enc(55);
			double[] sampledSignal;
			// 60 × 1 + (60 − 55) = 65 s, one minute plus the lead-in from second 55.
			pe.generate(60 * 1 + (60 - 55), "OZ7IGY", "OZ7IGY", -250, out sampledSignal);
			wavOut.wavWrite(file, pe.sampleRate, sampledSignal);

			using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
			{
				Assert.Equal("RIFF", new string(r.ReadChars(4)));
				// The RIFF size is 36 plus the data bytes: 2 × 65 × 12000 = 1560000, so 1560036.
				Assert.Equal(36 + 2 * 65 * 12000, r.ReadInt32());
				// Offset 22 holds the channel count, followed by the sample rate at 24.
				r.BaseStream.Seek(22, SeekOrigin.Begin);
				Assert.Equal(1, r.ReadInt16());
				Assert.Equal(12000, r.ReadInt32());
				// Offset 40 holds the data chunk's byte count.
				r.BaseStream.Seek(40, SeekOrigin.Begin);
				Assert.Equal(2 * 65 * 12000, r.ReadInt32());
				Assert.Equal(44 + 2 * 65 * 12000, r.BaseStream.Length);
			}
			File.Delete(file);
		}

		[Fact]
		public void SamplesOutsideTheRangeArePegged()
		{
			string file = Path.GetTempFileName();
			wavOut.wavWrite(file, 12000, new double[] { 1.5, -1.5, 0.5 });
			using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
			{
				r.BaseStream.Seek(44, SeekOrigin.Begin);
				// 1.5 is pegged to 32767 and −1.5 to −32768, while 0.5 gives 16383, half of 32767
				// with the fraction dropped.
				Assert.Equal(32767, r.ReadInt16());
				Assert.Equal(-32768, r.ReadInt16());
				Assert.Equal(16383, r.ReadInt16());
			}
			File.Delete(file);
		}
	}
}
