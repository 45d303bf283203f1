/*
 * Dialog that asks for a length in minutes, lets the user pick a .wav path, then encodes the two
 * stored messages with the encoder built from the start second and writes the samples to that
 * file. The chosen folder is written back to the shared setup data, so the next save dialog opens
 * there.
 */
using System;
using System.Windows.Forms;

namespace GenerateWav
{
	public partial class Form_generateWav : Form
	{
		private int startPoint;
		private string msgMGM;
		private string msgCW;

		public Form_generateWav(int startSec, string messageMGM, string messageCW)
		{
			InitializeComponent();
			startPoint = startSec;
			msgMGM = messageMGM;
			msgCW = messageCW;
		}

		private void BT_generateWav_Click(object sender, EventArgs e)
		{
			int ps;
			PI4_encoder_tool.PI4_enc pe;
			double[] sampledSignal;

			if (setupAll_data.SetupAll_Data.WavOutFolder != "")
				saveFileDialog1.InitialDirectory = setupAll_data.SetupAll_Data.WavOutFolder;

			//prefill the name
			saveFileDialog1.FileName = "PI4";
			saveFileDialog1.Filter = "Wav files|*.wav";
			try
			{
				if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					ps = saveFileDialog1.FileName.LastIndexOf('\\');
					if (ps > 0)
						setupAll_data.SetupAll_Data.WavOutFolder = saveFileDialog1.FileName.Substring(0, ps);

					pe = new PI4_encoder_tool.PI4_enc(startPoint);

					// Length is the chosen minutes in seconds plus what remains of the current
					// minute, e.g. 2 minutes with startPoint 10 gives 120 + 50 = 170.
					pe.generate(60 * (int)NUD_transmitLength.Value + (60 - startPoint), msgMGM, msgCW, setupAll_data.SetupAll_Data.keyingStyle, out sampledSignal);

					wavFileOutput.wavOut.wavWrite(saveFileDialog1.FileName, pe.sampleRate, sampledSignal);
				}
			}
			catch (SystemException se)
			{
				MessageBox.Show(se.ToString());
			}
		}
	}
}
