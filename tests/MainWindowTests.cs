/*
 * Drives Form_PI4_main end to end. The tests cover its startup text, settings kept across exit,
 * transmission at second 55 with a usage report, a report server that does not answer, the audio
 * callback's realignment to the minute, and the setup and help dialogs. SetupAll_Data is static
 * and user settings live on disk, so each test instance resets both, and Dispose closes any window
 * still open. The tests wait on conditions with Ui.Until, given limits in seconds, and several
 * follow the UTC wall-clock second.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using my_portaudiosharp;
using PI4_transmit.Properties;
using setupAll_data;
using Xunit;

namespace PI4_transmit.Tests
{
	public class MainWindowTests : IDisposable
	{
		/// <summary>
		/// Kept in a field so Dispose can close the window even after a failed assertion.
		/// </summary>
		Form_PI4_main form;

		public MainWindowTests()
		{
			// Drops values saved by an earlier test's exit.
			Settings.Default.Reset();
			SetupAll_Data.audioDeviceHostInterface = -1;
			SetupAll_Data.audioDeviceOutputDevice = "";
		}

		public void Dispose()
		{
			// Null when a test never opens the window; already disposed when the test closed it
			// through Exit.
			if (form != null && !form.IsDisposed)
				form.Close();
		}

		Form_PI4_main open()
		{
			form = new Form_PI4_main();
			form.Show();
			// Lets the form's Load handler run before the test reads controls.
			Application.DoEvents();
			return form;
		}

		string status()
		{
			return Ui.Find<Label>(form, "label_statusStartTime").Text;
		}

		/// <summary>Opens the main window with both messages and the stand-in device chosen.</summary>
		void openReady()
		{
			open();
			Ui.Find<TextBox>(form, "TB_mgmMessages").Text = "OZ2M/B";
			Ui.Find<TextBox>(form, "TB_cwMessages").Text = "OZ2M JO55WM";
			// Written straight into the shared data after opening; the waits below pass only once
			// the form notices this choice itself.
			SetupAll_Data.audioDeviceHostInterface = 12;
			SetupAll_Data.audioDeviceOutputDevice = "system";
			// The label reads "Idle" before the first tick too; the green button comes only from it.
			Assert.True(Ui.Until(() => Ui.Find<CheckBox>(form, "cB_transmit").BackColor == Color.Green, 5), status());
			Assert.Equal("Idle", status());
		}

		[Fact]
		public void StartsWithVersionMessagesAndNoDevice()
		{
			open();
			Assert.Equal("PI4-TX by N0CALL " + Form_PI4_main.GetProductVersion(), form.Text);
			// The version must begin with digits, a dot and digits.
			Assert.Matches(@"^\d+\.\d+", Form_PI4_main.GetProductVersion());
			Assert.True(Ui.Find<TextBox>(form, "TB_mgmMessages").Visible);
			Assert.True(Ui.Find<TextBox>(form, "TB_cwMessages").Visible);
			Assert.True(Ui.Until(() => status() == "No audio device selected", 2), status());
		}

		[Fact]
		public void SettingsComeBackAfterExit()
		{
			open();
			Ui.Find<TextBox>(form, "TB_mgmMessages").Text = "OZ2M";
			Ui.Find<TextBox>(form, "TB_cwMessages").Text = "OZ2M JO55WM";
			SetupAll_Data.audioDeviceHostInterface = 12;
			SetupAll_Data.audioDeviceOutputDevice = "system";
			SetupAll_Data.audioOutputLevel = -12;
			SetupAll_Data.keyingStyle = 0;
			// Exit saves the settings. The statics are then overwritten and the settings reloaded
			// from disk, so the values checked after reopening can only come from what was stored.
			Ui.Menu(form, "exitToolStripMenuItem").PerformClick();

			SetupAll_Data.audioDeviceHostInterface = -1;
			SetupAll_Data.audioDeviceOutputDevice = "";
			SetupAll_Data.audioOutputLevel = -30;
			SetupAll_Data.keyingStyle = -250;
			Settings.Default.Reload();
			open();
			Assert.Equal("OZ2M", Ui.Find<TextBox>(form, "TB_mgmMessages").Text);
			Assert.Equal("OZ2M JO55WM", Ui.Find<TextBox>(form, "TB_cwMessages").Text);
			Assert.Equal(12, SetupAll_Data.audioDeviceHostInterface);
			Assert.Equal("system", SetupAll_Data.audioDeviceOutputDevice);
			Assert.Equal(-12, SetupAll_Data.audioOutputLevel);
			Assert.Equal(0, SetupAll_Data.keyingStyle);
			// Settings never set come back as empty strings.
			Assert.Equal("", SetupAll_Data.WavOutFolder);
			Assert.Equal("", SetupAll_Data.pttComPort);
		}

		[Fact]
		public void TransmitStartsAtSecond55ReportsAndStops()
		{
			// The usage-report stand-in, reached through the proxy setting as http_proxy does.
			string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
			string log = Path.GetTempFileName();
			// Starts the stub on port 8098; it appends what it receives to the log file.
			Process stub = Process.Start("python3", "\"" + Path.Combine(root, "stubs/usage_report.py") + "\" 8098 \"" + log + "\"");
			// Sends the form's web requests through the stub.
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:8098");
			try
			{
				openReady();
				CheckBox transmit = Ui.Find<CheckBox>(form, "cB_transmit");
				Assert.True(transmit.Enabled);

				// Checked at second 54 or 55 the sound may start before the waiting shows.
				Ui.Until(() => DateTime.UtcNow.Second < 54 || DateTime.UtcNow.Second > 55, 3);
				transmit.Checked = true;
				Assert.True(Ui.Until(() => status() == "Waiting to start at the 55 second", 1), status());
				// Up to 65 s, enough to reach the next second 55 from any point in the minute.
				Assert.True(Ui.Until(() => status().StartsWith("TX start: "), 65), status());
				Assert.InRange(DateTime.UtcNow.Second, 54, 56);
				// The report must carry both messages, tab-separated and ending in a newline.
				Assert.True(Ui.Until(() => File.ReadAllText(log).Contains("\tOZ2M/B\tOZ2M JO55WM\n"), 5), File.ReadAllText(log));

				transmit.Checked = false;
				Assert.True(Ui.Until(() => status() == "Idle", 2), status());
			}
			finally
			{
				// Runs even after a failed assertion, so the stub process and the temp file are
				// always removed.
				stub.Kill();
				File.Delete(log);
			}
		}

		[Fact]
		public void TransmitGoesOnWhenTheReportServerDoesNotAnswer()
		{
			// A port that nobody listens on, as when the network or the report server is down.
			TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
			closed.Stop();
			form = new Form_PI4_main();
			form.reportUsing();
		}

		[Fact]
		public void RepeatedSequenceRunningOutOffSecond55GoesOnWhereTheMinuteStands()
		{
			// The callback as the sound device calls it, on a window that is not shown and so has
			// no device of its own; the 60 s buffer starts at second 55 and has just run out.
			form = new Form_PI4_main();
			// 60 s at 12000 samples a second is 720000 samples.
			float[] buffer = new float[60 * 12000];
			// Room for 1000 frames of two floats each.
			IntPtr output = Marshal.AllocHGlobal(2 * 1000 * sizeof(float));
			PortAudio.PaStreamCallbackTimeInfo time = new PortAudio.PaStreamCallbackTimeInfo();
			BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
			// Private fields are set by reflection to put the callback in mid-transmission state.
			typeof(Form_PI4_main).GetField("callbackBuffer_out", own).SetValue(form, buffer);
			typeof(Form_PI4_main).GetField("txContinue", own).SetValue(form, true);
			FieldInfo index = typeof(Form_PI4_main).GetField("iCallbackBuffer_out", own);
			Func<int> runOut = () =>
			{
				// An index at the buffer's end means the buffer has run out.
				index.SetValue(form, buffer.Length);
				form.myPaStreamCallback(IntPtr.Zero, output, 1000, ref time, 0, IntPtr.Zero);
				return (int)index.GetValue(form);
			};

			// At second 52 the last 3 s of the buffer, the carrier, are still to come.
			Assert.True(Ui.Until(() => DateTime.UtcNow.Second == 52, 61));
			// The buffer starts at second 55, so second 52 is 57 s into it: 720000 − 36000 =
			// 684000, plus the 1000 frames just copied, gives 685000.
			Assert.Equal(buffer.Length - 3 * 12000 + 1000, runOut());
			// At second 57 the first 2 s are past.
			Assert.True(Ui.Until(() => DateTime.UtcNow.Second == 57, 6));
			// Second 57 is 2 s into the buffer: 24000 + 1000 = 25000.
			Assert.Equal(2 * 12000 + 1000, runOut());
			Marshal.FreeHGlobal(output);
		}

		[Fact]
		public void SetupClosedByItsCloseButtonRestoresAsCancelDoes()
		{
			open();
			SetupAll_Data.audioOutputLevel = -30;
			Ui.WithDialog<setupAll.SetupAll>(Ui.Menu(form, "setupToolStripMenuItem_setup"), dialog =>
			{
				Ui.Find<NumericUpDown>(dialog, "NUD_outputLevel").Value = -6;
				Assert.Equal(-6, SetupAll_Data.audioOutputLevel);
			});
			// The value changed in the dialog must fall back to −30 after it closes.
			Assert.Equal(-30, SetupAll_Data.audioOutputLevel);
		}

		[Fact]
		public void SetupTestButtonPlaysTheToneForFiveSeconds()
		{
			openReady();
			Ui.WithDialog<setupAll.SetupAll>(Ui.Menu(form, "setupToolStripMenuItem_setup"),
				dialog => Ui.Find<Button>(dialog, "button_pttTest800").PerformClick());
			Assert.True(Ui.Until(() => status().StartsWith("TX start: "), 2), status());
			Stopwatch playing = Stopwatch.StartNew();
			Assert.True(Ui.Until(() => status() == "Idle", 8), status());
			// The 4–6 s range allows for polling and start-up delay around five seconds.
			Assert.InRange(playing.Elapsed.TotalSeconds, 4, 6);
		}

		[Fact]
		public void HelpShowsTheEmbeddedText()
		{
			open();
			string text = null;
			Ui.WithDialog<Helps.EmbeddedHelp>(Ui.Menu(form, "helpToolStripMenuItem_help"),
				dialog => text = Ui.Find<TextBox>(dialog, "textBox_help").Text);
			Assert.Contains("Setup", text);
			Assert.Contains("second 55", text);
			Assert.Contains("Generate wav file", text);
		}
	}
}
