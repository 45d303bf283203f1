/*
 * Builds an audio sequence from a PI4 message and a CW message and plays it through a PortAudio
 * output stream so that it starts at second 55 of a UTC minute, keying a transmitter through the
 * DTR or RTS line of a serial port while it plays. The UI thread and the PortAudio callback share
 * callbackBuffer_out and its index iCallbackBuffer_out. The UI fills the buffer and sets the index
 * to -1; the callback waits for the start second, plays from 0 upward, and returns to -2 with a
 * null buffer when done. A 250 ms timer reads that index and a callback counter to show the state
 * and to spot a stalled device. Changes from the setup dialog arrive as SetupAll_Data events that
 * restart audio, reopen the serial port or recompute the output gain, and settings are loaded at
 * start and saved on close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;

using my_portaudiosharp;
using PI4_transmit.Properties;
using PI4_encoder_tool;
using hamradio;
using setupAll_data;

namespace PI4_transmit
{
	/// <summary>
	/// Holds the whole transmit cycle: the controls, the PTT serial port, the PortAudio stream, and
	/// the state that the audio callback reads from another thread.
	/// </summary>
	public class Form_PI4_main : Form
	{
		/// <summary>
		/// Raised on close. startAudio attaches AbortAudioThread to it when it first creates the
		/// audio stream, so raising it stops playback.
		/// </summary>
		public event AbortThreadEventHandler AbortThreads;

		/// <summary>
		/// Second of the UTC minute at which a transmission begins; the callback, the status text,
		/// the encoder and the wav export all take it.
		/// </summary>
		private const int startPoint = 55;

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem_setup;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.TextBox TB_mgmMessages;
		private System.Windows.Forms.Label label_mgmMessage;
		private System.Windows.Forms.Label label_cwMessage;
		private System.Windows.Forms.TextBox TB_cwMessages;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Timer timer_statusUpdate;
		private System.Windows.Forms.Label label_statusStartTime;
		private System.IO.Ports.SerialPort serialPort_ptt;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem_help;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_pi4Specification;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_onlineTimeCheck;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem_about;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_nextGenerationBeacons;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_programHomepage;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_pirxHomepage;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_yahooGroup;
		private System.Windows.Forms.CheckBox cB_transmit;
		private System.Windows.Forms.ToolStripMenuItem generateWavFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Created once by the first startAudio call; after that it is only stopped and started
		/// again.
		/// </summary>
		private my_portaudiosharp.Audio audio=null;
		
	// extra
		private float OutLevelLin = 1.0F;

	// genrelt
		private int sampleRecordNo=0;
		/// <summary>
		/// Set by AbortAudioThread; once true, the callback answers paAbort so PortAudio ends the
		/// stream.
		/// </summary>
		private bool isClosing=false;

		// output
		private float[] callbackBuffer_out=null;
		/// <summary>
		/// Playback position in callbackBuffer_out. -2 means idle with no buffer in use, -1 means a
		/// buffer is armed and waits for the start second, and 0 or more is the index of the next
		/// sample to play. The UI thread writes -2 and -1; the audio callback moves it through 0
		/// and upward and back to -2.
		/// </summary>
		private int iCallbackBuffer_out = -2;
		/// <summary>
		/// True only after startAudio has found and started the chosen output device; transmit
		/// stays disabled without it.
		/// </summary>
		private bool audioDeviceActive = false;
	
		// valid
		private bool cwMessagesValid;
		private bool mgmMessagesValid;
		
		// cb
		private bool txContinue = false;
		/// <summary>
		/// When false, the callback starts the armed buffer at once instead of waiting for the
		/// start second. txContinue, set beside it, makes the sequence repeat every minute instead
		/// of ending.
		/// </summary>
		private bool txTimeSync=true;
		/// <summary>
		/// Callback count seen at the previous timer tick; no change between ticks means the stream
		/// has stalled.
		/// </summary>
		private int lastSampleNo=0;
		/// <summary>
		/// Interleaved stereo scratch block, reused while PortAudio asks for the same frameCount
		/// and rebuilt when that changes.
		/// </summary>
		float[] tmpOutputBuf=null;
		/// <summary>
		/// Display states of the status timer; only a change of state rewrites the label and the
		/// button colours.
		/// </summary>
		enum audioState { unKnown, noAudioDev, audioNotStarteed, audioNotWorking, normalRunnning, waitStart, transmitting };
		private audioState currentState = audioState.unKnown;
		private audioState lastState = audioState.unKnown;
		
		// squelch
		int TurnoffTransmitter=0;
	
		//-----------------------------------------
		
		public Form_PI4_main()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Initialises PortAudio, attaches the SetupAll_Data change handlers, restores saved
		/// settings and starts the status timer.
		/// </summary>
		private void Form_PI4_main_Load(object sender, EventArgs e)
		{
			// init lydkort
			try
			{
				PortAudio.Pa_Initialize();
				SetupAll_Data.audioDeviceChanged+=new ChangedOutputDeviceEventHandler(startAudio);
			}
			catch( SystemException se )
			{
				MessageBox.Show(se.ToString());
			}
			
			// indl SO2R setup
			SetupAll_Data.audioLevelChanged+=new ChangedEventHandler(levelUpdate);
			// These handlers are attached before loadSetupAll_Data runs, so any change events
			// raised while the settings load reach them.
			SetupAll_Data.comPortChanged+=new ChangedEventHandler(comportUpdate);				
			SetupAll_Data.keyingStyleChanged+=new ChangedEventHandler(keyingStyleUpdate);				
			
			// load setup
			loadSetupAll_Data();
			
			// app version
			this.Text += " " + GetProductVersion();
			
			// start timer
			timer_statusUpdate.Start();
		}
		
		/// <summary>
		/// Reads the file version resource of the running assembly, which the title bar and the
		/// about box show.
		/// </summary>
		public static string GetProductVersion()
		{
	        Assembly currentAssembly = Assembly.GetExecutingAssembly();
	        FileVersionInfo fileVer = FileVersionInfo.GetVersionInfo(currentAssembly.Location);
	        return fileVer.FileVersion;			
		}

		/// <summary>
		/// Sends both messages, made URL-safe, as query parameters in one HTTP GET and ignores the
		/// reply. The call blocks, so it runs on its own thread.
		/// </summary>
		public void reportUsing()
		{
			WebClient webClient = new WebClient();
			try
			{
				string url = "http://beacon-tools.example/software/pi4-tx/version.php?";
				url+="pi4message=" + Hamradio.urlSafeStr(TB_mgmMessages.Text);
				url+="&cwmessage=" + Hamradio.urlSafeStr(TB_cwMessages.Text);
				webClient.DownloadString(url);
			}
			catch( WebException )
			{
				// The report is only a count of use: with no network or no server the
				// transmission goes on without it.
			}
			finally
			{
				webClient.Dispose();
			}

		}
		
		/// <summary>
		/// Runs reportUsing on a lowest-priority thread so the request never holds up the UI. The
		/// thread is not marked as background, so it can keep the process alive until the request
		/// ends.
		/// </summary>
		public void beginReportUsing()
		{

			Thread t = new Thread(reportUsing);
			t.Name = "ReportUsingThread";
			t.Priority = ThreadPriority.Lowest;
			t.Start();

		}

		/// <summary>
		/// Stops the audio stream through AbortThreads before the settings are written;
		/// AbortThreads has no handler if no stream was ever created.
		/// </summary>
		private void Form_PI4_main_FormClosed(object sender, FormClosedEventArgs e)
		{
			// raise dispose of threads
			if( AbortThreads != null)
				AbortThreads(this, EventArgs.Empty);

			// save settings
			SaveSettings();
		}

		//--------------------------------------------------
		private void cB_transmit_CheckedChanged(object sender, EventArgs e)
		{
			// Starts only from idle (-2); ticking the box while a buffer is armed or playing
			// changes nothing. Unticking clears txContinue and sets -2. That cancels a waiting
			// buffer at once and makes the callback silence output and release PTT on its
			// following calls.
			if( cB_transmit.Checked && iCallbackBuffer_out == -2 )
			{
				iCallbackBuffer_out = -2;
				txContinue = true;
				txTimeSync = true;

				// The encoder gets a 60 second period and the start second, and fills its own
				// buffer; callbackBuffer_out takes it only just before the index is set to -1,
				// because the audio callback drops callbackBuffer_out while it sees -2 and reads
				// it as soon as it sees -1.
				PI4_enc pi4_enc = new PI4_enc(60,startPoint);
				float[] buffer;
				pi4_enc.generate(60, TB_mgmMessages.Text, TB_cwMessages.Text,SetupAll_Data.keyingStyle, out buffer);

				callbackBuffer_out = buffer;
				iCallbackBuffer_out = -1;
				
				// The usage report starts only after the buffer is armed, and on its own thread,
				// so network delay does not hold back arming.
				beginReportUsing();
			}
			else if( !cB_transmit.Checked )
			{
				txContinue = false;
				iCallbackBuffer_out = -2;
			}
		}
		
		/// <summary>
		/// PTT test passed to the setup dialog: plays five seconds of an 800 Hz tone once, keyed
		/// but not tied to the minute, and only when audio runs and nothing is armed or playing.
		/// </summary>
		private void pttTestStart()
		{
			if( audioDeviceActive && iCallbackBuffer_out==-2 )
			{
				int sampleRate = 12000;
				double toneFreq = 800.0; // 800 Hz
				
				// 5 * 12000 = 60000 samples, which is five seconds at the 12000 samples per second
				// that the callback also counts with.
				float[] buffer = new float[5*sampleRate];    
				
				double phase = 0;
				// Phase step per sample is 2π·800/12000 ≈ 0.419 rad, so one tone period spans
				// 12000/800 = 15 samples.
				double step = 2.0 * Math.PI * toneFreq / sampleRate;

    			for (int i = 0; i < buffer.Length; i++)
    			{

					buffer[i]=(float)Math.Sin(phase);
					phase+=step;
				}

				// With both flags false, the callback starts on its next call. Once the tone runs
				// out, the idle branch ends playback and unkeys.
				txContinue = false;
				txTimeSync = false;

				// As for a message, the finished buffer is handed over just before the -1.
				callbackBuffer_out = buffer;
				iCallbackBuffer_out = -1;
				
			}
		}

		/// <summary>
		/// Transmit needs both messages valid and a running audio device; wav export needs only the
		/// messages.
		/// </summary>
		private void updateStartEnable()
		{
			cB_transmit.Enabled = cwMessagesValid && mgmMessagesValid && audioDeviceActive;
			generateWavFileToolStripMenuItem.Enabled = cwMessagesValid && mgmMessagesValid;
		}

		/// <summary>
		/// Exact, case-sensitive comparison against every name that SerialPort.GetPortNames
		/// reports; returns false when no ports exist.
		/// </summary>
		public bool comPortExists(string comPortName)
		{
			bool portExists = false;
			string[] ports = SerialPort.GetPortNames();
			foreach( string comPort in ports )
			{
				if( comPortName == comPort )
					portExists = true;
			}
			return portExists;	
		}

		/// <summary>
		/// Handles a changed PTT port setting. If the configured port is not present, the old port
		/// stays closed and nothing is opened.
		/// </summary>
		private void comportUpdate(object sender, EventArgs e)
		{
			
			// save values
			bool saveDTR = serialPort_ptt.DtrEnable;
			bool saveRTS = serialPort_ptt.RtsEnable;
			
			try
			{
				// The port is reopened when the name changes or it was closed; DTR and RTS are
				// driven low after opening so the transmitter stays unkeyed.
				if(serialPort_ptt.PortName != SetupAll_Data.pttComPort || !serialPort_ptt.IsOpen)
				{
					// close old port
					if(serialPort_ptt.IsOpen)
					{
						// sæt far til disable port
						serialPort_ptt.DtrEnable=false;
						serialPort_ptt.RtsEnable=false;
						serialPort_ptt.Close();
					}
					
					// åben nye port
					if(comPortExists(SetupAll_Data.pttComPort))
					{
						serialPort_ptt.PortName = SetupAll_Data.pttComPort;
						serialPort_ptt.Open();
						serialPort_ptt.DtrEnable=false;
						serialPort_ptt.RtsEnable=false;
					}
				}
			}
			catch 
			{
				// Any failure while closing or opening ends up here and is reported as the port
				// being in use.
				MessageBox.Show("Serial port " + SetupAll_Data.pttComPort + " is already in use!", "Critical warning", MessageBoxButtons.OK,MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Any non-empty text counts as a valid PI4 message; the allowed characters are filtered
		/// earlier, in the KeyPress handler.
		/// </summary>
		private void TB_mgmMessages_TextChanged(object sender, EventArgs e)
		{
			if( TB_mgmMessages.Text.Length==0 )
			{
				TB_mgmMessages.BackColor = Color.Red;
				mgmMessagesValid = false;
			}
			else
			{
				TB_mgmMessages.BackColor = SystemColors.Window;
				mgmMessagesValid = true;
			}
			updateStartEnable();
		}
		/// <summary>
		/// Colours the CW message box red or normal and refreshes which actions are enabled.
		/// </summary>
		private void TB_cwMessages_TextChanged(object sender, EventArgs e)
		{

			cwMessagesValid = true;
			
			if( TB_cwMessages.Text.Length < 3 )
			{
				TB_cwMessages.BackColor = Color.Red;
				cwMessagesValid = false;
			}

			cwMessagesValid = cw_encoder.validMessages(TB_cwMessages.Text);
			
			if( cwMessagesValid )
				TB_cwMessages.BackColor = SystemColors.Window;
			else
				TB_cwMessages.BackColor = Color.Red;

			updateStartEnable();
		}

		//---------------
		
		private void timer_statusUpdate_Tick(object sender, EventArgs e)
		{
			// The checks run from most basic to most advanced: no device chosen, device not
			// started, callback count unchanged since the last 250 ms tick (stalled), then the
			// playback index. An index of exactly 0 matches no branch and keeps the previous
			// state.
			if( SetupAll_Data.audioDeviceOutputDevice=="" )
			{
				// idle
				currentState = audioState.noAudioDev;
				if ( lastState != currentState )
				{
					setupToolStripMenuItem_setup.Enabled=true;
					label_statusStartTime.Text = "No audio device selected";
					cB_transmit.BackColor = SystemColors.Window;
					cB_transmit.ForeColor = SystemColors.ControlText;
				}
			}
			else if( audioDeviceActive==false )
			{
				// error
				currentState = audioState.audioNotStarteed;
				if ( lastState != currentState )
				{
					setupToolStripMenuItem_setup.Enabled=true;
					label_statusStartTime.Text = "Audio device doesn´t start";
					cB_transmit.BackColor = SystemColors.Window;
					cB_transmit.ForeColor = SystemColors.ControlText;
				}
			}
			else if( lastSampleNo == this.sampleRecordNo )
			{
				// error
				currentState = audioState.audioNotWorking;
				if ( lastState != currentState )
				{
					setupToolStripMenuItem_setup.Enabled=true;
					label_statusStartTime.Text = "Audio device doesn´t work";
					cB_transmit.BackColor = SystemColors.Window;
					cB_transmit.ForeColor = SystemColors.ControlText;
				}
			}
			else if ( iCallbackBuffer_out==-2 || callbackBuffer_out==null )
			{
				// idle
				currentState = audioState.normalRunnning;
				if ( lastState != currentState )
				{
					setupToolStripMenuItem_setup.Enabled=true;
					updateStartEnable();				
					label_statusStartTime.Text = "Idle";
					cB_transmit.BackColor = Color.Green;
					cB_transmit.ForeColor = Color.White;
				}
			}
			else if( iCallbackBuffer_out == -1 )
			{
				// waits start point
				currentState = audioState.waitStart;
				if ( lastState != currentState )
				{
					// Setup stays disabled from arming until the callback returns to idle.
					setupToolStripMenuItem_setup.Enabled=false;
					updateStartEnable();				
					label_statusStartTime.Text = "Waiting to start at the " + startPoint.ToString() + " second";
					cB_transmit.BackColor = Color.Orange;
					cB_transmit.ForeColor = Color.Black;
				}
			}
			else if( iCallbackBuffer_out>0 )
			{
				// transmit
				currentState = audioState.transmitting;
				if ( lastState != currentState )
				{
					setupToolStripMenuItem_setup.Enabled=false;
					// The start time shown is the UTC clock at the first tick that sees the index
					// above 0, not the moment of the first sample.
					label_statusStartTime.Text = "TX start: " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm",System.Globalization.CultureInfo.InvariantCulture);
					cB_transmit.BackColor = Color.Red;
					cB_transmit.ForeColor = Color.White;
				}
			}
			
			// sikr vi opdatere ved næste tick
			lastSampleNo = this.sampleRecordNo;
			// Saved after every branch, so each label change happens once per state transition.
			lastState = currentState;
		}
		
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Runs the close handler directly; Close then raises FormClosed, so the handler runs a
			// second time.
			Form_PI4_main_FormClosed(this,new FormClosedEventArgs(CloseReason.UserClosing));
			this.Close();

		}

		private void generateWavFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The wav export gets the same start second and message texts as a live transmission.
			GenerateWav.Form_generateWav generateWav = new GenerateWav.Form_generateWav(startPoint, TB_mgmMessages.Text, TB_cwMessages.Text);
			generateWav.ShowDialog();
			generateWav.Dispose();
		}

		private void setupToolStripMenuItem_setup_Click(object sender, EventArgs e)
		{
			
			// The setup dialog receives pttTestStart so its PTT test can play a tone through this
			// form's stream.
			setupAll.SetupAll setup = new setupAll.SetupAll(pttTestStart);
			setup.ShowDialog();
			setup.Dispose();

		}
		private void TB_mgmMessages_KeyPress(object sender, KeyPressEventArgs e)
		{
			Hamradio.isValidPI4Key(e);
		}

		private void helpToolStripMenuItem_help_Click(object sender, EventArgs e)
		{
			Helps.EmbeddedHelp help = new Helps.EmbeddedHelp();
			help.ShowDialog();
			help.Dispose();
		}

		private void toolStripMenuItem_programHomepage_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("http://beacon-tools.example/software/pi4-tx/index.htm");
		}

		private void toolStripMenuItem_pi4Specification_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.beacon-tools.example/ngnb/pi4.htm");
		}

		private void toolStripMenuItem_pirxHomepage_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("http://beacon-tools.example/software/pi-rx/index.htm");
		}

		private void toolStripMenuItem_yahooGroup_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("http://groups.yahoo.com/group/pi-rx/");
		}

		private void toolStripMenuItem_nextGenerationBeacons_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("http://beacon-tools.example/ngnb/");
		}

		private void toolStripMenuItem_onlineTimeCheck_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("http://time.is/");
		}

		private void aboutToolStripMenuItem_about_Click(object sender, EventArgs e)
		{
			String s = "PI4-TX by Jens Sample, N0CALL" + "\n\n";
			s += "Version " + GetProductVersion();
			MessageBox.Show(s, "About");
		}

		#region Windows Form Designer generated code
		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null){components.Dispose();}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_PI4_main));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.generateWavFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.setupToolStripMenuItem_setup = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem_help = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_programHomepage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_pi4Specification = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_pirxHomepage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_yahooGroup = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_nextGenerationBeacons = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_onlineTimeCheck = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem_about = new System.Windows.Forms.ToolStripMenuItem();
			this.TB_mgmMessages = new System.Windows.Forms.TextBox();
			this.label_mgmMessage = new System.Windows.Forms.Label();
			this.label_cwMessage = new System.Windows.Forms.Label();
			this.TB_cwMessages = new System.Windows.Forms.TextBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.timer_statusUpdate = new System.Windows.Forms.Timer(this.components);
			this.cB_transmit = new System.Windows.Forms.CheckBox();
			this.label_statusStartTime = new System.Windows.Forms.Label();
			this.serialPort_ptt = new System.IO.Ports.SerialPort(this.components);
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.fileToolStripMenuItem,
									this.setupToolStripMenuItem_setup,
									this.helpToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(257, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.generateWavFileToolStripMenuItem,
									this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// generateWavFileToolStripMenuItem
			// 
			this.generateWavFileToolStripMenuItem.Name = "generateWavFileToolStripMenuItem";
			this.generateWavFileToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.generateWavFileToolStripMenuItem.Text = "&Generate wav file";
			this.generateWavFileToolStripMenuItem.Click += new System.EventHandler(this.generateWavFileToolStripMenuItem_Click);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// setupToolStripMenuItem_setup
			// 
			this.setupToolStripMenuItem_setup.Name = "setupToolStripMenuItem_setup";
			this.setupToolStripMenuItem_setup.Size = new System.Drawing.Size(47, 20);
			this.setupToolStripMenuItem_setup.Text = "&Setup";
			this.setupToolStripMenuItem_setup.Click += new System.EventHandler(this.setupToolStripMenuItem_setup_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.helpToolStripMenuItem_help,
									this.toolStripMenuItem_programHomepage,
									this.toolStripSeparator3,
									this.toolStripMenuItem_pi4Specification,
									this.toolStripMenuItem_pirxHomepage,
									this.toolStripMenuItem_yahooGroup,
									this.toolStripSeparator2,
									this.toolStripMenuItem_nextGenerationBeacons,
									this.toolStripMenuItem_onlineTimeCheck,
									this.toolStripSeparator1,
									this.aboutToolStripMenuItem_about});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
			this.helpToolStripMenuItem.Text = "&Help";
			// 
			// helpToolStripMenuItem_help
			// 
			this.helpToolStripMenuItem_help.Name = "helpToolStripMenuItem_help";
			this.helpToolStripMenuItem_help.Size = new System.Drawing.Size(205, 22);
			this.helpToolStripMenuItem_help.Text = "&Help";
			this.helpToolStripMenuItem_help.Click += new System.EventHandler(this.helpToolStripMenuItem_help_Click);
			// 
			// toolStripMenuItem_programHomepage
			// 
			this.toolStripMenuItem_programHomepage.Name = "toolStripMenuItem_programHomepage";
			this.toolStripMenuItem_programHomepage.Size = new System.Drawing.Size(205, 22);
			this.toolStripMenuItem_programHomepage.Text = "P&rogram homepage";
			this.toolStripMenuItem_programHomepage.Click += new System.EventHandler(this.toolStripMenuItem_programHomepage_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(202, 6);
			// 
			// toolStripMenuItem_pi4Specification
			// 
			this.toolStripMenuItem_pi4Specification.Name = "toolStripMenuItem_pi4Specification";
			this.toolStripMenuItem_pi4Specification.Size = new System.Drawing.Size(205, 22);
			this.toolStripMenuItem_pi4Specification.Text = "&PI4 specification";
			this.toolStripMenuItem_pi4Specification.Click += new System.EventHandler(this.toolStripMenuItem_pi4Specification_Click);
			// 
			// toolStripMenuItem_pirxHomepage
			// 
			this.toolStripMenuItem_pirxHomepage.Name = "toolStripMenuItem_pirxHomepage";
			this.toolStripMenuItem_pirxHomepage.Size = new System.Drawing.Size(205, 22);
			this.toolStripMenuItem_pirxHomepage.Text = "PI-&RX homepage";
			this.toolStripMenuItem_pirxHomepage.Click += new System.EventHandler(this.toolStripMenuItem_pirxHomepage_Click);
			// 
			// toolStripMenuItem_yahooGroup
			// 
			this.toolStripMenuItem_yahooGroup.Name = "toolStripMenuItem_yahooGroup";
			this.toolStripMenuItem_yahooGroup.Size = new System.Drawing.Size(205, 22);
			this.toolStripMenuItem_yahooGroup.Text = "PI4-&TX/PI-RX Yahoo! group";
			this.toolStripMenuItem_yahooGroup.Click += new System.EventHandler(this.toolStripMenuItem_yahooGroup_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(202, 6);
			// 
			// toolStripMenuItem_nextGenerationBeacons
			// 
			this.toolStripMenuItem_nextGenerationBeacons.Name = "toolStripMenuItem_nextGenerationBeacons";
			this.toolStripMenuItem_nextGenerationBeacons.Size = new System.Drawing.Size(205, 22);
			this.toolStripMenuItem_nextGenerationBeacons.Text = "&Next Generation Beacons";
			this.toolStripMenuItem_nextGenerationBeacons.Click += new System.EventHandler(this.toolStripMenuItem_nextGenerationBeacons_Click);
			// 
			// toolStripMenuItem_onlineTimeCheck
			// 
			this.toolStripMenuItem_onlineTimeCheck.Name = "toolStripMenuItem_onlineTimeCheck";
			this.toolStripMenuItem_onlineTimeCheck.Size = new System.Drawing.Size(205, 22);
			this.toolStripMenuItem_onlineTimeCheck.Text = "&Online time check";
			this.toolStripMenuItem_onlineTimeCheck.Click += new System.EventHandler(this.toolStripMenuItem_onlineTimeCheck_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(202, 6);
			// 
			// aboutToolStripMenuItem_about
			// 
			this.aboutToolStripMenuItem_about.Name = "aboutToolStripMenuItem_about";
			this.aboutToolStripMenuItem_about.Size = new System.Drawing.Size(205, 22);
			this.aboutToolStripMenuItem_about.Text = "&About";
			this.aboutToolStripMenuItem_about.Click += new System.EventHandler(this.aboutToolStripMenuItem_about_Click);
			// 
			// TB_mgmMessages
			// 
			this.TB_mgmMessages.BackColor = System.Drawing.Color.Red;
			this.TB_mgmMessages.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.TB_mgmMessages.Location = new System.Drawing.Point(12, 49);
			this.TB_mgmMessages.MaxLength = 8;
			this.TB_mgmMessages.Name = "TB_mgmMessages";
			this.TB_mgmMessages.Size = new System.Drawing.Size(68, 20);
			this.TB_mgmMessages.TabIndex = 2;
			this.toolTip1.SetToolTip(this.TB_mgmMessages, "The PI4 message. Allowed characters are A-Z, 0-9, space and /");
			this.TB_mgmMessages.TextChanged += new System.EventHandler(this.TB_mgmMessages_TextChanged);
			this.TB_mgmMessages.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_mgmMessages_KeyPress);
			// 
			// label_mgmMessage
			// 
			this.label_mgmMessage.AutoSize = true;
			this.label_mgmMessage.Location = new System.Drawing.Point(9, 33);
			this.label_mgmMessage.Name = "label_mgmMessage";
			this.label_mgmMessage.Size = new System.Drawing.Size(71, 13);
			this.label_mgmMessage.TabIndex = 1;
			this.label_mgmMessage.Text = "&PI4 message:";
			this.toolTip1.SetToolTip(this.label_mgmMessage, "The PI4 message. Allowed characters are A-Z, 0-9, space and /");
			// 
			// label_cwMessage
			// 
			this.label_cwMessage.AutoSize = true;
			this.label_cwMessage.Location = new System.Drawing.Point(86, 33);
			this.label_cwMessage.Name = "label_cwMessage";
			this.label_cwMessage.Size = new System.Drawing.Size(73, 13);
			this.label_cwMessage.TabIndex = 3;
			this.label_cwMessage.Text = "&CW message:";
			this.toolTip1.SetToolTip(this.label_cwMessage, "The CW message");
			// 
			// TB_cwMessages
			// 
			this.TB_cwMessages.BackColor = System.Drawing.Color.Red;
			this.TB_cwMessages.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.TB_cwMessages.Location = new System.Drawing.Point(89, 49);
			this.TB_cwMessages.MaxLength = 24;
			this.TB_cwMessages.Name = "TB_cwMessages";
			this.TB_cwMessages.Size = new System.Drawing.Size(158, 20);
			this.TB_cwMessages.TabIndex = 4;
			this.toolTip1.SetToolTip(this.TB_cwMessages, "The CW message");
			this.TB_cwMessages.TextChanged += new System.EventHandler(this.TB_cwMessages_TextChanged);
			// 
			// toolTip1
			// 
			this.toolTip1.ToolTipTitle = "Transmit by selected audio device";
			// 
			// timer_statusUpdate
			// 
			this.timer_statusUpdate.Interval = 250;
			this.timer_statusUpdate.Tick += new System.EventHandler(this.timer_statusUpdate_Tick);
			// 
			// cB_transmit
			// 
			this.cB_transmit.Appearance = System.Windows.Forms.Appearance.Button;
			this.cB_transmit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cB_transmit.Location = new System.Drawing.Point(12, 75);
			this.cB_transmit.Name = "cB_transmit";
			this.cB_transmit.Size = new System.Drawing.Size(68, 23);
			this.cB_transmit.TabIndex = 5;
			this.cB_transmit.Text = "&Transmit";
			this.cB_transmit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cB_transmit.UseVisualStyleBackColor = true;
			this.cB_transmit.CheckedChanged += new System.EventHandler(this.cB_transmit_CheckedChanged);
			// 
			// label_statusStartTime
			// 
			this.label_statusStartTime.AutoSize = true;
			this.label_statusStartTime.Location = new System.Drawing.Point(86, 80);
			this.label_statusStartTime.Name = "label_statusStartTime";
			this.label_statusStartTime.Size = new System.Drawing.Size(24, 13);
			this.label_statusStartTime.TabIndex = 6;
			this.label_statusStartTime.Text = "Idle";
			// 
			// serialPort_ptt
			// 
			this.serialPort_ptt.PortName = "COM0";
			// 
			// Form_PI4_main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(257, 108);
			this.Controls.Add(this.cB_transmit);
			this.Controls.Add(this.TB_mgmMessages);
			this.Controls.Add(this.label_statusStartTime);
			this.Controls.Add(this.TB_cwMessages);
			this.Controls.Add(this.label_mgmMessage);
			this.Controls.Add(this.label_cwMessage);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "Form_PI4_main";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "PI4-TX by N0CALL";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_PI4_main_FormClosed);
			this.Load += new System.EventHandler(this.Form_PI4_main_Load);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		

		
		/// <summary>
		/// Restarts output with the host interface and device name currently held in SetupAll_Data.
		/// </summary>
		private void startAudio()
		{
			startAudio(this,SetupAll_Data.audioDeviceHostInterface, SetupAll_Data.audioDeviceOutputDevice);
		}
		
		private void levelUpdate(object sender, EventArgs e)
		{
			// Converts the level in dB to a linear gain with 10^(dB/20): -6 dB gives about 0.501,
			// and 0 dB gives 1.0.
			this.OutLevelLin = (float)Math.Pow(10.0,SetupAll_Data.audioOutputLevel/20.0);
		}

		/// <summary>
		/// Does nothing. The keying style takes effect at the next transmission, because
		/// cB_transmit_CheckedChanged reads SetupAll_Data.keyingStyle each time it builds a buffer.
		/// </summary>
		private void keyingStyleUpdate(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Prints one console line per PortAudio device: its index, maximum input and output
		/// channels, host API type and name.
		/// </summary>
		private void dumpAudioDeviceses()
		{
			Console.WriteLine(" ");
						
			Console.WriteLine("          i mI mO Hapi name");
			int devices = PortAudio.portAudio_GetDeviceCount();
			for ( int i=0;i<devices;i++)
			{
				PortAudio.PaDeviceInfo deviceInfo;
				deviceInfo = PortAudio.Pa_GetDeviceInfo(i);

				Console.WriteLine("Audio dev " + i.ToString("d2") + "  " + deviceInfo.maxInputChannels.ToString() +" " + deviceInfo.maxOutputChannels + " " + PortAudio.Pa_GetHostApiInfo(deviceInfo.hostApi).type + "  " + deviceInfo.name);
			}

			Console.WriteLine(" ");
		}

		/// <summary>
		/// Stops any running stream, then looks for the named output device on the given host API
		/// and starts it. audioDeviceActive becomes true only if that device was found and Start
		/// was called.
		/// </summary>
		private void startAudio(object sender,int audioOutputHostApi, String  audioOutputDevice)
		{
			// dump audio devices
			dumpAudioDeviceses();
			
			audioDeviceActive=false;

			if( audio==null)
			{
				// The stream and its callback are created once, and the AbortThreads handler is
				// attached here so it is also attached only once.
				audio = new Audio(0,2,12000,2000, myPaStreamCallback);

				AbortThreads += new AbortThreadEventHandler(AbortAudioThread);

			}
			else
			{
				audio.Stop();
			}
			
			// An empty device name, or a host API type outside 0 to 14, leaves the stream stopped
			// and audioDeviceActive false.
			if ( audioOutputDevice=="" || audioOutputHostApi < 0 || audioOutputHostApi > 14)
				return;
			//find output device recors

            int foundOutputDevice = -1;
			// The first pass picks the first device on that host API with any input channels and
			// passes it as Start's first argument; the value stays -1 when there is none.
			int devices = PortAudio.portAudio_GetDeviceCount();
            //  first use device with input
            for (int icount = 0; icount < devices; icount++)
            {
                PortAudio.PaDeviceInfo deviceInfo;
                deviceInfo = PortAudio.Pa_GetDeviceInfo(icount);
                int hostApiInfo = (int)PortAudio.Pa_GetHostApiInfo(deviceInfo.hostApi).type;
                if (deviceInfo.maxInputChannels > 0 && hostApiInfo == audioOutputHostApi)
                {
                    foundOutputDevice = icount;
                    break;
                }
            }
            //  then just search for the device
			for ( int icount=0;icount<devices;icount++)
			{
				PortAudio.PaDeviceInfo deviceInfo;
				deviceInfo = PortAudio.Pa_GetDeviceInfo(icount);

				int hostApiInfo = (int)PortAudio.Pa_GetHostApiInfo(deviceInfo.hostApi).type;
				// The second pass needs an exact name match on the same host API, on a device with
				// output channels. With no match, the stream stays stopped and the timer reports
				// that the device doesn't start.
				if ( deviceInfo.name==audioOutputDevice && deviceInfo.maxOutputChannels>0 && hostApiInfo==audioOutputHostApi)
				{
					Console.WriteLine("audio.Start( " + foundOutputDevice + " , " + icount + " )");
					audio.Start(foundOutputDevice,icount);
					audioDeviceActive=true;
					break;
				}
			}
			
		}

		/// <summary>
		/// Handler for AbortThreads: stops the stream and makes any later callback return paAbort.
		/// </summary>
		public void AbortAudioThread(object sender,EventArgs e)
		{
			isClosing=true;
			
			if( audio != null)
			{
				audio.Stop();
			}
		}

		/// <summary>
		/// Requires audio to have been created by startAudio.
		/// </summary>
		private void stopAudio()
		{
			audio.Stop();
		}

		//----------------------
		//  callback audio
		//----------------------
		public PortAudio.PaStreamCallbackResult myPaStreamCallback( IntPtr input_unused, IntPtr output,
                            uint frameCount,
                            ref PortAudio.PaStreamCallbackTimeInfo timeInfo,
                            PortAudio.PaStreamCallbackFlags statusFlags,
                            IntPtr userData )
		{

			// Counted on every call, before any early return, so the status timer can tell a live
			// stream from a stalled one.
			this.sampleRecordNo++;

    		if (this.IsDisposed || isClosing)
			{
        		return PortAudio.PaStreamCallbackResult.paAbort;
			}

			try
			{
				
				// Armed state: output stays silent until the start window opens.
				if( this.iCallbackBuffer_out ==-1 && callbackBuffer_out!=null)
				{
					// Silence while waiting, because PortAudio plays whatever is left in the
					// output buffer.
					Marshal.Copy(new float[frameCount*2], 0, output, (int)frameCount*2);

					DateTime now = DateTime.UtcNow;
					// With txTimeSync set, the window runs from 54.800 s to 55.199 s of the UTC
					// minute, 200 ms either side of the start second, and the first callback
					// inside it starts playback. Without txTimeSync the condition always holds.
					if ( txTimeSync && (( now.Second == 54  && now.Millisecond > 800 ) || ( now.Second == startPoint  && now.Millisecond < 200 ) ) || !txTimeSync)
					{
						// This callback still writes silence; sample 0 goes out on the next one.
						this.iCallbackBuffer_out=0;

						// Rearms the PTT release count used by the idle branch.
						this.TurnoffTransmitter=0;

						// pt enable
						if (serialPort_ptt.IsOpen)
						{
							if( SetupAll_Data.pttDTR)
								serialPort_ptt.DtrEnable=true;
							if( SetupAll_Data.pttRTS)
								serialPort_ptt.RtsEnable=true;
						}
					}
				}
				else if ( callbackBuffer_out!=null && iCallbackBuffer_out >= 0 && ( txContinue || iCallbackBuffer_out+frameCount*2 <= callbackBuffer_out.Length) )
				{
				
					// check om buffer svare til størrelsen frameCount
					if ( tmpOutputBuf==null || tmpOutputBuf.Length != frameCount*2 )
						tmpOutputBuf = new float[frameCount*2];
					
					// Each mono sample is scaled by OutLevelLin and written to both channels of
					// the interleaved block, as floats 2i and 2i+1 of frame i. Only with
					// txContinue can the index run past the end inside this loop. Otherwise the
					// branch is entered only with frameCount*2 samples to spare and uses just
					// frameCount of them.
					for(int i = 0; i < frameCount; i++)
					{
						// fill output buffer
						
						// check index
						if( iCallbackBuffer_out >= callbackBuffer_out.Length )
						{
							// har vi tid?
							DateTime now = DateTime.UtcNow;
							// At the end of the buffer, the current UTC second chooses where the
							// sequence resumes.
							int nowSec = now.Second;
							
							// At second 54 or 55, the sequence starts again from its first sample.
							if( nowSec == 54 || nowSec == startPoint )
							{
								iCallbackBuffer_out=0;
							}
							else if ( nowSec >= startPoint )
							{
								// Past the start second the index skips ahead by 12000 samples,
								// one second at 12 kHz, for each second late, so the sequence
								// stands where the minute stands.
								iCallbackBuffer_out=(nowSec-startPoint)*12000;
							}
							else if ( nowSec > 50 )
							{
								// Between seconds 51 and 53 the index goes back from the end of
								// the buffer by 12000 samples for each second still left before
								// the start, so the carrier plays on until then; at second 52
								// that is 3 * 12000 = 36000 before the end.
								iCallbackBuffer_out=callbackBuffer_out.Length-(startPoint-nowSec)*12000;
							}
							else
							{
								// From second 0 to 50 there is no place to resume, so the index
								// goes back to idle and the loop ends early.
								iCallbackBuffer_out=-2;
								break;
							}
						}
						
						// inkl lydniveau
						tmpOutputBuf[2*i] = tmpOutputBuf[1+2*i] = OutLevelLin * callbackBuffer_out[iCallbackBuffer_out++];
					
					}
					
					Marshal.Copy(tmpOutputBuf,0, output, (int)frameCount*2);
				}
				else if ( iCallbackBuffer_out == -2 || ( callbackBuffer_out != null && iCallbackBuffer_out+frameCount*2 >= callbackBuffer_out.Length ) )
				{
					// vi er hjemme med nul, men forlæn lidt før vi helt stopper
					
					iCallbackBuffer_out=-2;
					// Dropping the buffer is what lets the timer show Idle and lets cB_transmit
					// arm a new one.
					callbackBuffer_out=null;
					
					// check om buffer svare til størrelsen frameCount
					if ( tmpOutputBuf==null || tmpOutputBuf.Length != frameCount*2 )
						tmpOutputBuf = new float[frameCount*2];
						
					// Silence is written on every idle call while PortAudio keeps the stream
					// running.
					for(int i = 0; i < frameCount; i++)
					{
						tmpOutputBuf[2*i] = tmpOutputBuf[1+2*i] = 0.0f;
					}


					Marshal.Copy(tmpOutputBuf,0, output, (int)frameCount*2);


					// pt disable
					if( this.TurnoffTransmitter<2 )
					{
						// The PTT lines drop on the second idle callback with the port open, so
						// one full block of silence has been written before unkeying. After that
						// the counter stays at 2, and later idle calls leave the lines alone until
						// a new start resets it.
						if (serialPort_ptt.IsOpen)
						{
							this.TurnoffTransmitter++;
							if( this.TurnoffTransmitter==2 )
							{
								if( SetupAll_Data.pttDTR)
									serialPort_ptt.DtrEnable=false;
								if( SetupAll_Data.pttRTS)
									serialPort_ptt.RtsEnable=false;
							}
						}
					}

				}

			}
			catch( Exception exp )
			{
				// Errors are printed to the console and the stream carries on.
				Console.WriteLine(exp.ToString());
			}
			return PortAudio.PaStreamCallbackResult.paContinue;
    	}

		//------------------------
		private void loadSetupAll_Data()
		{
			// Restores the window position and the logging, audio, message, PTT and keying
			// settings. Setting the message text boxes fires their TextChanged handlers, which
			// recompute validity.
			this.Left = Settings.Default.locationX;
			this.Top = Settings.Default.locationY;
			
			SetupAll_Data.loggingLevel = Settings.Default.loggingLevel;
			SetupAll_Data.loggingPath = Settings.Default.loggingPath;
			SetupAll_Data.WavOutFolder = Settings.Default.WavOutFolder;
			
			SetupAll_Data.audioDeviceHostInterface = Settings.Default.soundOutputHostApi;
			SetupAll_Data.audioDeviceOutputDevice = Settings.Default.soundOutputDevice;
			SetupAll_Data.audioOutputLevel = Settings.Default.audioOutputLevel;		
			
			TB_mgmMessages.Text = Settings.Default.messagesMGMmessages;
			TB_cwMessages.Text = Settings.Default.messagesCWmessages;

			SetupAll_Data.pttComPort = Settings.Default.pttComPort;
			SetupAll_Data.pttDTR = Settings.Default.pttDTR;
			SetupAll_Data.pttRTS = Settings.Default.pttRTS;

			SetupAll_Data.keyingStyle = Settings.Default.keyingStyle;
	
		}
		
		/// <summary>
		/// Writes back the same settings that loadSetupAll_Data reads, including the current
		/// message texts, and persists them.
		/// </summary>
		private void SaveSettings()
		{
			Settings.Default.locationX = this.Left;
			Settings.Default.locationY = this.Top;

			Settings.Default.loggingLevel = SetupAll_Data.loggingLevel;
			Settings.Default.loggingPath = SetupAll_Data.loggingPath;
			Settings.Default.WavOutFolder = SetupAll_Data.WavOutFolder;
			
			Settings.Default.soundOutputHostApi = SetupAll_Data.audioDeviceHostInterface;
			Settings.Default.soundOutputDevice = SetupAll_Data.audioDeviceOutputDevice;
			Settings.Default.audioOutputLevel = SetupAll_Data.audioOutputLevel;
			
			Settings.Default.messagesMGMmessages = TB_mgmMessages.Text;
			Settings.Default.messagesCWmessages = TB_cwMessages.Text;

			Settings.Default.pttComPort = SetupAll_Data.pttComPort;
			Settings.Default.pttDTR = SetupAll_Data.pttDTR;
			Settings.Default.pttRTS = SetupAll_Data.pttRTS;

			Settings.Default.keyingStyle = SetupAll_Data.keyingStyle;
			
			Settings.Default.Save();
		}

	}
}
