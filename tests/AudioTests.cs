/*
 * Exercises the PortAudio wrapper Audio and the setup dialog against the JACK device named
 * "system". xUnit builds a new instance for each test, so the constructor initializes PortAudio
 * before every test's device queries. The stream test counts the frames handed to the callback
 * over about three seconds. The setup test drives the dialog's controls by name, checks that each
 * change reaches SetupAll_Data at once, and checks that Cancel puts back the earlier values.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using my_portaudiosharp;
using setupAll_data;
using Xunit;

namespace PI4_transmit.Tests
{
	public class AudioTests
	{
		public AudioTests()
		{
			PortAudio.Pa_Initialize();
		}

		[Fact]
		public void StreamOnTheStandInCallsBackAt12000FramesASecond()
		{
			// Stays -1 when no JACK "system" device exists; if several match, the loop keeps the
			// last index.
			int device = -1;
			for (int i = 0; i < PortAudio.portAudio_GetDeviceCount(); i++)
			{
				PortAudio.PaDeviceInfo info = PortAudio.Pa_GetDeviceInfo(i);
				if (info.name == "system" && PortAudio.Pa_GetHostApiInfo(info.hostApi).type == PortAudio.PaHostApiTypeId.paJACK)
					device = i;
			}
			Assert.NotEqual(-1, device);

			long frames = 0;
			Audio audio = new Audio(0, 2, 12000, 2000,
				(IntPtr input, IntPtr output, uint frameCount, ref PortAudio.PaStreamCallbackTimeInfo timeInfo,
					PortAudio.PaStreamCallbackFlags statusFlags, IntPtr userData) =>
				{
					// The callback runs on the audio thread while the test thread reads the count,
					// so both sides use Interlocked.
					Interlocked.Add(ref frames, frameCount);
					return PortAudio.PaStreamCallbackResult.paContinue;
				});
			audio.Start(device, device);
			Stopwatch running = Stopwatch.StartNew();
			Thread.Sleep(3000);
			// For example, 36000 frames in 3.0 s gives 12000. The 10000–14000 range leaves room
			// for start latency and whole-buffer steps.
			double rate = Interlocked.Read(ref frames) / running.Elapsed.TotalSeconds;
			audio.Stop();
			Assert.InRange(rate, 10000, 14000);
		}

		[Fact]
		public void SetupListsTheStandInAndCancelRestores()
		{
			// Known starting values, so the checks after Cancel can tell a restore from a value
			// left unchanged.
			SetupAll_Data.audioDeviceHostInterface = -1;
			SetupAll_Data.audioDeviceOutputDevice = "";
			SetupAll_Data.audioOutputLevel = -30;
			setupAll.SetupAll setup = new setupAll.SetupAll(() => { });
			setup.Show();
			// Pumps the message loop so the dialog's load handlers fill the lists before they are
			// read.
			Application.DoEvents();

			Assert.StartsWith("PortAudio V", Ui.Find<Label>(setup, "label_port_audio_version").Text);
			ComboBox hostApi = Ui.Find<ComboBox>(setup, "comboBox_host_api");
			ComboBox output = Ui.Find<ComboBox>(setup, "comboBox_OutputSelect");
			hostApi.SelectedItem = "JACK Audio Connection Kit";
			// Setting SelectedItem raises the change handler at once, so the shared value is
			// already written here.
			Assert.Equal(12, SetupAll_Data.audioDeviceHostInterface);
			Assert.Contains("system", output.Items.Cast<string>());
			output.SelectedItem = "system";
			Assert.Equal("system", SetupAll_Data.audioDeviceOutputDevice);
			Ui.Find<NumericUpDown>(setup, "NUD_outputLevel").Value = -6;
			Assert.Equal(-6, SetupAll_Data.audioOutputLevel);

			Ui.Find<Button>(setup, "button_cancel").PerformClick();
			Assert.Equal(-1, SetupAll_Data.audioDeviceHostInterface);
			Assert.Equal("", SetupAll_Data.audioDeviceOutputDevice);
			Assert.Equal(-30, SetupAll_Data.audioOutputLevel);
			setup.Dispose();
		}
	}
}
