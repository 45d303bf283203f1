/*
 * A modal form edits the audio host API, output device, output level, PTT serial port and lines,
 * and keying style held in the static SetupAll_Data. On Load it copies the current values into the
 * org fields and then fills the controls from PortAudio and the system's serial port list. The two
 * audio lists are linked: choosing a host API rebuilds the device list, filtered on host API type.
 * The org copy must be taken before any control is set, because setting a control fires its change
 * handler, which writes to SetupAll_Data.
 */
namespace setupAll
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using setupAll_data;
    using my_portaudiosharp;
    using System.IO.Ports;

    /// <summary>
    /// Setup dialog that writes each change straight into SetupAll_Data as the operator edits, so
    /// the rest of the program sees it at once. Closing it other than with OK writes back the values
    /// saved when the dialog loaded.
    /// </summary>
    public class SetupAll : Form
    {
        /// <summary>
        /// Callback type with no parameters and no result, stored in pttTestStart and invoked on
        /// each click of the test button.
        /// </summary>
        public delegate void pttTestEventStart();

        /// <summary>
        /// pttTestStart is called by the PTT test button, so the caller owns the keying and tone
        /// for the test.
        /// </summary>
        public SetupAll(SetupAll.pttTestEventStart pttTestStart)
        {
            // InitializeComponent creates the controls, so it must come before the label text is
            // assigned; the lists themselves are filled later, in Load.
            this.InitializeComponent();
            this.label_port_audio_version.Text = PortAudio.PortAudio_GetVersionText();
            this.pttTestStart = pttTestStart;
        }

        /// <summary>
        /// The components container holds the tooltip and the serial port component, so disposing
        /// it releases both before Form disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Button button_OK;
        private Button button_cancel;
        private GroupBox groupBox_audio;
        private Button button_ControlPanelSound;
        private ComboBox comboBox_host_api;
        /// <summary>
        /// Parallel arrays indexed by host API combo position: HostAps holds names and HostApiValue
        /// holds host API types, with -1 in the placeholder slot. Both are sized one past the host
        /// API count so the placeholder fits.
        /// </summary>
        private string[] HostAps;
        private int[] HostApiValue;
        private Label label_hostApi;
        private ComboBox comboBox_OutputSelect;
        private Label label_outputDevice;
        private Label label_port_audio_version;
        private IContainer components = null;
        private FolderBrowserDialog folderBrowserDialog1;
        private ToolTip toolTip_setup;
        private Label label_outputLevel;
        private NumericUpDown NUD_outputLevel;
        private GroupBox groupBox_ptt;
        private Label label_pttComPort;
        private CheckBox checkBox_pttRTS;
        private CheckBox checkBox_pttDTR;
        private ComboBox comboBox_pttComPort;
        private Button button_pttTest800;
        private SerialPort serialPort_pttSetup;
        private pttTestEventStart pttTestStart;
        private Label label_portAudioVersionHeader;
        private Label label_sampleRateWarning;
        private GroupBox groupBox_keyingStyle;
        private RadioButton radioButton_keyingStyleFSK400;
        private RadioButton radioButton_keyingStyleFSK250;
        private RadioButton radioButton_keyingStyleOOK;
        /// <summary>
        /// Snapshot read from SetupAll_Data on Load and written back by the cancel path. orgHostAPI
        /// holds a host API type, not an index, and device lists are filtered against it.
        /// </summary>
        private int orgHostAPI;
        private string orgOutputDevice;
        private int orgAudioOutputLevel;
        private string orgPttComPort;
        private bool orgPttDTR;
        private bool orgPttRTS;

        /// <summary>
        /// Besides layout, this wires every change handler and sets defaults that Load overrides:
        /// the level box allows -40 to 0 dB and starts at -30, and FSK 250 Hz starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupAll));
            this.button_OK = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.groupBox_audio = new System.Windows.Forms.GroupBox();
            this.label_portAudioVersionHeader = new System.Windows.Forms.Label();
            this.label_sampleRateWarning = new System.Windows.Forms.Label();
            this.label_outputLevel = new System.Windows.Forms.Label();
            this.NUD_outputLevel = new System.Windows.Forms.NumericUpDown();
            this.button_ControlPanelSound = new System.Windows.Forms.Button();
            this.comboBox_host_api = new System.Windows.Forms.ComboBox();
            this.label_hostApi = new System.Windows.Forms.Label();
            this.comboBox_OutputSelect = new System.Windows.Forms.ComboBox();
            this.label_outputDevice = new System.Windows.Forms.Label();
            this.label_port_audio_version = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip_setup = new System.Windows.Forms.ToolTip(this.components);
            this.checkBox_pttRTS = new System.Windows.Forms.CheckBox();
            this.checkBox_pttDTR = new System.Windows.Forms.CheckBox();
            this.button_pttTest800 = new System.Windows.Forms.Button();
            this.groupBox_ptt = new System.Windows.Forms.GroupBox();
            this.comboBox_pttComPort = new System.Windows.Forms.ComboBox();
            this.label_pttComPort = new System.Windows.Forms.Label();
            this.serialPort_pttSetup = new System.IO.Ports.SerialPort(this.components);
            this.groupBox_keyingStyle = new System.Windows.Forms.GroupBox();
            this.radioButton_keyingStyleOOK = new System.Windows.Forms.RadioButton();
            this.radioButton_keyingStyleFSK250 = new System.Windows.Forms.RadioButton();
            this.radioButton_keyingStyleFSK400 = new System.Windows.Forms.RadioButton();
            this.groupBox_audio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_outputLevel)).BeginInit();
            this.groupBox_ptt.SuspendLayout();
            this.groupBox_keyingStyle.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(258, 280);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 0;
            this.button_OK.Text = "&OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(339, 280);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 1;
            this.button_cancel.Text = "&Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // groupBox_audio
            // 
            this.groupBox_audio.Controls.Add(this.label_portAudioVersionHeader);
            this.groupBox_audio.Controls.Add(this.label_sampleRateWarning);
            this.groupBox_audio.Controls.Add(this.label_outputLevel);
            this.groupBox_audio.Controls.Add(this.NUD_outputLevel);
            this.groupBox_audio.Controls.Add(this.button_ControlPanelSound);
            this.groupBox_audio.Controls.Add(this.comboBox_host_api);
            this.groupBox_audio.Controls.Add(this.label_hostApi);
            this.groupBox_audio.Controls.Add(this.comboBox_OutputSelect);
            this.groupBox_audio.Controls.Add(this.label_outputDevice);
            this.groupBox_audio.Controls.Add(this.label_port_audio_version);
            this.groupBox_audio.Location = new System.Drawing.Point(12, 12);
            this.groupBox_audio.Name = "groupBox_audio";
            this.groupBox_audio.Size = new System.Drawing.Size(402, 155);
            this.groupBox_audio.TabIndex = 2;
            this.groupBox_audio.TabStop = false;
            this.groupBox_audio.Text = "Audio device settings";
            // 
            // label_portAudioVersionHeader
            // 
            this.label_portAudioVersionHeader.AutoSize = true;
            this.label_portAudioVersionHeader.Location = new System.Drawing.Point(265, 17);
            this.label_portAudioVersionHeader.Name = "label_portAudioVersionHeader";
            this.label_portAudioVersionHeader.Size = new System.Drawing.Size(93, 13);
            this.label_portAudioVersionHeader.TabIndex = 9;
            this.label_portAudioVersionHeader.Text = "PortAudio version:";
            // 
            // label_sampleRateWarning
            // 
            this.label_sampleRateWarning.AutoSize = true;
            this.label_sampleRateWarning.ForeColor = System.Drawing.Color.Red;
            this.label_sampleRateWarning.Location = new System.Drawing.Point(150, 129);
            this.label_sampleRateWarning.Name = "label_sampleRateWarning";
            this.label_sampleRateWarning.Size = new System.Drawing.Size(243, 13);
            this.label_sampleRateWarning.TabIndex = 8;
            this.label_sampleRateWarning.Text = "Make sure sound device uses 48 kHz sample rate";
            this.toolTip_setup.SetToolTip(this.label_sampleRateWarning, "Please ensure that your sound device uses 48 kHz sample rate");
            // 
            // label_outputLevel
            // 
            this.label_outputLevel.AutoSize = true;
            this.label_outputLevel.Location = new System.Drawing.Point(6, 111);
            this.label_outputLevel.Name = "label_outputLevel";
            this.label_outputLevel.Size = new System.Drawing.Size(89, 13);
            this.label_outputLevel.TabIndex = 5;
            this.label_outputLevel.Text = "Output &level [dB]:";
            // 
            // NUD_outputLevel
            // 
            this.NUD_outputLevel.Location = new System.Drawing.Point(9, 127);
            this.NUD_outputLevel.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.NUD_outputLevel.Minimum = new decimal(new int[] {
            40,
            0,
            0,
            -2147483648});
            this.NUD_outputLevel.Name = "NUD_outputLevel";
            this.NUD_outputLevel.Size = new System.Drawing.Size(86, 20);
            this.NUD_outputLevel.TabIndex = 6;
            this.NUD_outputLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.NUD_outputLevel.Value = new decimal(new int[] {
            30,
            0,
            0,
            -2147483648});
            this.NUD_outputLevel.ValueChanged += new System.EventHandler(this.NUD_outputLevel_ValueChanged);
            // 
            // button_ControlPanelSound
            // 
            this.button_ControlPanelSound.Location = new System.Drawing.Point(268, 78);
            this.button_ControlPanelSound.Name = "button_ControlPanelSound";
            this.button_ControlPanelSound.Size = new System.Drawing.Size(125, 23);
            this.button_ControlPanelSound.TabIndex = 4;
            this.button_ControlPanelSound.Text = "Control &panel | Sound";
            this.toolTip_setup.SetToolTip(this.button_ControlPanelSound, "Click to open the Windows control panel | Sound settings");
            this.button_ControlPanelSound.UseVisualStyleBackColor = true;
            this.button_ControlPanelSound.Click += new System.EventHandler(this.button_ControlPanelSound_Click);
            // 
            // comboBox_host_api
            // 
            this.comboBox_host_api.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_host_api.FormattingEnabled = true;
            this.comboBox_host_api.Items.AddRange(new object[] {
            "Select host api"});
            this.comboBox_host_api.Location = new System.Drawing.Point(9, 33);
            this.comboBox_host_api.MaxDropDownItems = 100;
            this.comboBox_host_api.Name = "comboBox_host_api";
            this.comboBox_host_api.Size = new System.Drawing.Size(241, 21);
            this.comboBox_host_api.TabIndex = 1;
            this.comboBox_host_api.SelectedIndexChanged += new System.EventHandler(this.comboBox_host_api_SelectedIndexChanged);
            // 
            // label_hostApi
            // 
            this.label_hostApi.AutoSize = true;
            this.label_hostApi.Location = new System.Drawing.Point(6, 17);
            this.label_hostApi.Name = "label_hostApi";
            this.label_hostApi.Size = new System.Drawing.Size(52, 13);
            this.label_hostApi.TabIndex = 0;
            this.label_hostApi.Text = "&Host API:";
            // 
            // comboBox_OutputSelect
            // 
            this.comboBox_OutputSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_OutputSelect.FormattingEnabled = true;
            this.comboBox_OutputSelect.Items.AddRange(new object[] {
            "Select input device"});
            this.comboBox_OutputSelect.Location = new System.Drawing.Point(9, 80);
            this.comboBox_OutputSelect.MaxDropDownItems = 100;
            this.comboBox_OutputSelect.Name = "comboBox_OutputSelect";
            this.comboBox_OutputSelect.Size = new System.Drawing.Size(241, 21);
            this.comboBox_OutputSelect.TabIndex = 3;
            this.comboBox_OutputSelect.SelectedIndexChanged += new System.EventHandler(this.comboBox_OutputSelect_SelectedIndexChanged);
            // 
            // label_outputDevice
            // 
            this.label_outputDevice.AutoSize = true;
            this.label_outputDevice.Location = new System.Drawing.Point(6, 64);
            this.label_outputDevice.Name = "label_outputDevice";
            this.label_outputDevice.Size = new System.Drawing.Size(77, 13);
            this.label_outputDevice.TabIndex = 2;
            this.label_outputDevice.Text = "&Output device:";
            // 
            // label_port_audio_version
            // 
            this.label_port_audio_version.Location = new System.Drawing.Point(265, 36);
            this.label_port_audio_version.Name = "label_port_audio_version";
            this.label_port_audio_version.Size = new System.Drawing.Size(128, 18);
            this.label_port_audio_version.TabIndex = 7;
            // 
            // checkBox_pttRTS
            // 
            this.checkBox_pttRTS.AutoSize = true;
            this.checkBox_pttRTS.Location = new System.Drawing.Point(310, 18);
            this.checkBox_pttRTS.Name = "checkBox_pttRTS";
            this.checkBox_pttRTS.Size = new System.Drawing.Size(48, 17);
            this.checkBox_pttRTS.TabIndex = 3;
            this.checkBox_pttRTS.Text = "&RTS";
            this.toolTip_setup.SetToolTip(this.checkBox_pttRTS, "PTT on RTS");
            this.checkBox_pttRTS.UseVisualStyleBackColor = true;
            this.checkBox_pttRTS.CheckedChanged += new System.EventHandler(this.checkBox_pttRTS_CheckedChanged);
            // 
            // checkBox_pttDTR
            // 
            this.checkBox_pttDTR.AutoSize = true;
            this.checkBox_pttDTR.Location = new System.Drawing.Point(201, 17);
            this.checkBox_pttDTR.Name = "checkBox_pttDTR";
            this.checkBox_pttDTR.Size = new System.Drawing.Size(49, 17);
            this.checkBox_pttDTR.TabIndex = 2;
            this.checkBox_pttDTR.Text = "&DTR";
            this.toolTip_setup.SetToolTip(this.checkBox_pttDTR, "PTT on DTR");
            this.checkBox_pttDTR.UseVisualStyleBackColor = true;
            this.checkBox_pttDTR.CheckedChanged += new System.EventHandler(this.checkBox_pttDTR_CheckedChanged);
            // 
            // button_pttTest800
            // 
            this.button_pttTest800.Location = new System.Drawing.Point(12, 280);
            this.button_pttTest800.Name = "button_pttTest800";
            this.button_pttTest800.Size = new System.Drawing.Size(128, 23);
            this.button_pttTest800.TabIndex = 4;
            this.button_pttTest800.Text = "&Test PTT and 800 Hz";
            this.toolTip_setup.SetToolTip(this.button_pttTest800, "Activate TX and generate a 800 Hz tone for 5 s");
            this.button_pttTest800.UseVisualStyleBackColor = true;
            this.button_pttTest800.Click += new System.EventHandler(this.button_pttTest800_Click);
            // 
            // groupBox_ptt
            // 
            this.groupBox_ptt.Controls.Add(this.comboBox_pttComPort);
            this.groupBox_ptt.Controls.Add(this.checkBox_pttRTS);
            this.groupBox_ptt.Controls.Add(this.checkBox_pttDTR);
            this.groupBox_ptt.Controls.Add(this.label_pttComPort);
            this.groupBox_ptt.Location = new System.Drawing.Point(12, 173);
            this.groupBox_ptt.Name = "groupBox_ptt";
            this.groupBox_ptt.Size = new System.Drawing.Size(402, 46);
            this.groupBox_ptt.TabIndex = 3;
            this.groupBox_ptt.TabStop = false;
            this.groupBox_ptt.Text = "PTT";
            // 
            // comboBox_pttComPort
            // 
            this.comboBox_pttComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_pttComPort.FormattingEnabled = true;
            this.comboBox_pttComPort.Location = new System.Drawing.Point(67, 15);
            this.comboBox_pttComPort.Name = "comboBox_pttComPort";
            this.comboBox_pttComPort.Size = new System.Drawing.Size(86, 21);
            this.comboBox_pttComPort.TabIndex = 1;
            this.comboBox_pttComPort.SelectedIndexChanged += new System.EventHandler(this.comboBox_pttComPort_SelectedIndexChanged);
            // 
            // label_pttComPort
            // 
            this.label_pttComPort.AutoSize = true;
            this.label_pttComPort.Location = new System.Drawing.Point(6, 18);
            this.label_pttComPort.Name = "label_pttComPort";
            this.label_pttComPort.Size = new System.Drawing.Size(55, 13);
            this.label_pttComPort.TabIndex = 0;
            this.label_pttComPort.Text = "&COM port:";
            // 
            // groupBox_keyingStyle
            // 
            this.groupBox_keyingStyle.Controls.Add(this.radioButton_keyingStyleFSK400);
            this.groupBox_keyingStyle.Controls.Add(this.radioButton_keyingStyleFSK250);
            this.groupBox_keyingStyle.Controls.Add(this.radioButton_keyingStyleOOK);
            this.groupBox_keyingStyle.Location = new System.Drawing.Point(12, 225);
            this.groupBox_keyingStyle.Name = "groupBox_keyingStyle";
            this.groupBox_keyingStyle.Size = new System.Drawing.Size(402, 49);
            this.groupBox_keyingStyle.TabIndex = 5;
            this.groupBox_keyingStyle.TabStop = false;
            this.groupBox_keyingStyle.Text = "Keying style";
            // 
            // radioButton_keyingStyleOOK
            // 
            this.radioButton_keyingStyleOOK.AutoSize = true;
            this.radioButton_keyingStyleOOK.Location = new System.Drawing.Point(10, 19);
            this.radioButton_keyingStyleOOK.Name = "radioButton_keyingStyleOOK";
            this.radioButton_keyingStyleOOK.Size = new System.Drawing.Size(88, 17);
            this.radioButton_keyingStyleOOK.TabIndex = 0;
            this.radioButton_keyingStyleOOK.Text = "&On-off keying";
            this.toolTip_setup.SetToolTip(this.radioButton_keyingStyleOOK, "On-off keying with no signal in pauses");
            this.radioButton_keyingStyleOOK.UseVisualStyleBackColor = true;
            // 
            // radioButton_keyingStyleFSK250
            // 
            this.radioButton_keyingStyleFSK250.AutoSize = true;
            this.radioButton_keyingStyleFSK250.Checked = true;
            this.radioButton_keyingStyleFSK250.Location = new System.Drawing.Point(153, 19);
            this.radioButton_keyingStyleFSK250.Name = "radioButton_keyingStyleFSK250";
            this.radioButton_keyingStyleFSK250.Size = new System.Drawing.Size(85, 17);
            this.radioButton_keyingStyleFSK250.TabIndex = 1;
            this.radioButton_keyingStyleFSK250.TabStop = true;
            this.radioButton_keyingStyleFSK250.Text = "FSK -&250 Hz";
            this.toolTip_setup.SetToolTip(this.radioButton_keyingStyleFSK250, "FSK used on the VHF and UHF bands");
            this.radioButton_keyingStyleFSK250.UseVisualStyleBackColor = true;
            // 
            // radioButton_keyingStyleFSK400
            // 
            this.radioButton_keyingStyleFSK400.AutoSize = true;
            this.radioButton_keyingStyleFSK400.Location = new System.Drawing.Point(290, 19);
            this.radioButton_keyingStyleFSK400.Name = "radioButton_keyingStyleFSK400";
            this.radioButton_keyingStyleFSK400.Size = new System.Drawing.Size(85, 17);
            this.radioButton_keyingStyleFSK400.TabIndex = 2;
            this.radioButton_keyingStyleFSK400.Text = "FSK -&400 Hz";
            this.toolTip_setup.SetToolTip(this.radioButton_keyingStyleFSK400, "FSK used on the microwave bands");
            this.radioButton_keyingStyleFSK400.UseVisualStyleBackColor = true;
            // 
            // SetupAll
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(421, 312);
            this.Controls.Add(this.groupBox_keyingStyle);
            this.Controls.Add(this.button_pttTest800);
            this.Controls.Add(this.groupBox_ptt);
            this.Controls.Add(this.groupBox_audio);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(200, 200);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupAll";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PI4-TX setup";
            this.Load += new System.EventHandler(this.SetupAll_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SetupAll_FormClosed);
            this.groupBox_audio.ResumeLayout(false);
            this.groupBox_audio.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_outputLevel)).EndInit();
            this.groupBox_ptt.ResumeLayout(false);
            this.groupBox_ptt.PerformLayout();
            this.groupBox_keyingStyle.ResumeLayout(false);
            this.groupBox_keyingStyle.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each is true while its combo's item 0 is the placeholder; the handlers use it to tell
        /// the placeholder from a real entry at index 0.
        /// </summary>
        private bool hostSelectItemIncluded = true;
        private bool selectItemIncluded = true;

        private void SetupAll_Load(object sender, EventArgs e)
        {
            // Each call takes its org snapshot before setting any control, since the assignments
            // fire handlers that write SetupAll_Data.
            this.initAudioTabComponents();
            this.initComPortComponents();
        }

        private void initAudioTabComponents()
        {
            orgHostAPI = SetupAll_Data.audioDeviceHostInterface;
            orgOutputDevice = SetupAll_Data.audioDeviceOutputDevice;
            orgAudioOutputLevel = SetupAll_Data.audioOutputLevel;

            // The control allows -40 to 0 dB, so a stored level outside that range throws here.
            this.NUD_outputLevel.Value = SetupAll_Data.audioOutputLevel;
            // All three are cleared first so that an unmatched stored style shows none checked,
            // rather than the designer's FSK 250 default.
            this.radioButton_keyingStyleOOK.Checked = false;
            this.radioButton_keyingStyleFSK250.Checked = false;
            this.radioButton_keyingStyleFSK400.Checked = false;
            // Keying style is stored as 0 for on-off keying or as the negative FSK shift in Hz.
            // Any other value leaves every radio button unchecked.
            switch (SetupAll_Data.keyingStyle)
            {
                case -400:
                    this.radioButton_keyingStyleFSK400.Checked = true;
                    break;

                case -250:
                    this.radioButton_keyingStyleFSK250.Checked = true;
                    break;

                case 0:
                    this.radioButton_keyingStyleOOK.Checked = true;
                    break;
            }
            
            // find and add the host apis
            this.HostAps = new string[PortAudio.PortAudio_GetHostApiCount() + 1];
            this.HostApiValue = new int[PortAudio.PortAudio_GetHostApiCount() + 1];
            this.comboBox_host_api.Items.Clear();
            hostSelectItemIncluded = true;
            this.comboBox_host_api.Items.Add("Select host API");
            // -1 marks the placeholder slot as meaning no host API.
            this.HostApiValue[0] = -1;

            // Stays 0 unless the saved host API type is among the listed APIs.
            int index = 0;

            int api_count = PortAudio.PortAudio_GetHostApiCount();
            for (int i = 0; i < api_count; i++)
            {
                PortAudio.PaHostApiInfo api_info = PortAudio.Pa_GetHostApiInfo(i);
                // Only host APIs that have devices and a default output device are offered.
                if (api_info.deviceCount > 0 && api_info.defaultOutputDevice >= 0)
                {
                    comboBox_host_api.Items.Add(api_info.name);
                    if (orgHostAPI == (int)api_info.type)
                    {
                        // The saved host API was found, so the placeholder is dropped. The arrays
                        // are then shifted down one place to keep their indexes in step with the
                        // combo items. For example, with the placeholder and A, finding B gives
                        // combo [A, B] and arrays [A, B].
                        this.comboBox_host_api.Items.RemoveAt(0);
                        hostSelectItemIncluded = false;
           
                        // This is the position of the matching item after the placeholder was
                        // removed.
                        index = comboBox_host_api.Items.Count - 1;
                        // Reads c + 1 up to Count, one slot past the last filled entry; that slot
                        // is overwritten at once by the new entry below.
                        for (int c = 0; c < comboBox_host_api.Items.Count; c++)
                        {
                            this.HostAps[c] = this.HostAps[c + 1];
                            this.HostApiValue[c] = this.HostApiValue[c + 1];
                        }
                    }
                    // Count - 1 is the new item's position with or without the placeholder. For
                    // example, with the placeholder present the first listed API is combo item 1
                    // and fills array slot 1.
                    this.HostAps[comboBox_host_api.Items.Count - 1] = api_info.name;
                    this.HostApiValue[comboBox_host_api.Items.Count - 1] = (int)api_info.type;
                }
            }

            // Index 0 selects the placeholder when the saved host API was not found, or the first
            // entry when it was.
            this.comboBox_host_api.SelectedIndex = index;
            // If the placeholder was selected, the host handler returns before listing devices, so
            // this call fills the device list for the saved type in every case.
            this.updateOutputDeviceOrginal();
        }

        /// <summary>
        /// Records the PTT port, DTR and RTS values so Cancel can restore them.
        /// </summary>
        private void initComPortComponents()
        {
            // Ptt settings.
            comboBox_pttComPort.Items.Add("");

            // Item 0 is a blank entry, so choosing it stores an empty port name; the others are
            // the port names the system reports when the form loads.
            string[] portNames = SerialPort.GetPortNames();
            foreach (string port in portNames)
            {
                comboBox_pttComPort.Items.Add(port);
            }
            orgPttComPort = SetupAll_Data.pttComPort;
            orgPttDTR = SetupAll_Data.pttDTR;
            orgPttRTS = SetupAll_Data.pttRTS;

            // Set after the snapshot, because these assignments can fire the handlers that write
            // SetupAll_Data.
            comboBox_pttComPort.Text = SetupAll_Data.pttComPort;
            checkBox_pttDTR.Checked = SetupAll_Data.pttDTR;
            checkBox_pttRTS.Checked = SetupAll_Data.pttRTS;
        }

        // Audio output device.
        private void updateOutputDeviceOrginal()
        {
            // Rebuilds the list for the saved host API type and selects the saved device, or
            // leaves the placeholder at index 0 if no name matches. For example, saved device B
            // among A and B gives [A, B] with index 1.
            int index = 0;
            int deviceCount = PortAudio.portAudio_GetDeviceCount();
            this.comboBox_OutputSelect.Items.Clear();
            this.comboBox_OutputSelect.Items.Add("Select output device");
            selectItemIncluded = true;

            for (int i = 0; i < deviceCount; i++)
            {
                PortAudio.PaDeviceInfo deviceInfo = PortAudio.Pa_GetDeviceInfo(i);
 
                // Devices are matched on host API type rather than host API index, because the
                // saved setting holds a type.
                int host_api_type = (int)PortAudio.Pa_GetHostApiInfo(deviceInfo.hostApi).type;
                if (host_api_type == orgHostAPI && deviceInfo.maxOutputChannels > 0)
                {
                    comboBox_OutputSelect.Items.Add(deviceInfo.name);
                    if (deviceInfo.name == orgOutputDevice)
                    {
                        // The placeholder is removed only once. If device names repeat, the last
                        // match sets the index.
                        if (selectItemIncluded)
                        {
                            selectItemIncluded = false;
                            this.comboBox_OutputSelect.Items.RemoveAt(0);
                        }
                        index = comboBox_OutputSelect.Items.Count - 1;
                    }
                }
            }
            // Setting the index fires the selection handler, which stores the device name, or an
            // empty string when the placeholder is still item 0.
            this.comboBox_OutputSelect.SelectedIndex = index;
        }

        /// <summary>
        /// Lists the output devices for a newly chosen host API. It leaves the placeholder selected
        /// so the operator has to pick a device.
        /// </summary>
        private void updateOutputDeviceNoSelected()
        {
            int deviceCount = PortAudio.portAudio_GetDeviceCount();
            this.comboBox_OutputSelect.Items.Clear();
            this.comboBox_OutputSelect.Items.Add("Select output device");
            selectItemIncluded = true;

            for (int i = 0; i < deviceCount; i++)
            {
                PortAudio.PaDeviceInfo deviceInfo = PortAudio.Pa_GetDeviceInfo(i);

                int host_api_type = (int)PortAudio.Pa_GetHostApiInfo(deviceInfo.hostApi).type;
                // HostApiValue is indexed by combo position, which the shifting in
                // initAudioTabComponents keeps aligned.
                if (host_api_type == HostApiValue[comboBox_host_api.SelectedIndex] && deviceInfo.maxOutputChannels > 0)
                {
                    comboBox_OutputSelect.Items.Add(deviceInfo.name);
                }
            }
            // Selecting the placeholder makes the selection handler store an empty device name, so
            // SetupAll_Data holds no device until the operator picks one.
            this.comboBox_OutputSelect.SelectedIndex = 0;
        }

        /// <summary>
        /// Unlike the device list, the host API placeholder is never removed by this handler once a
        /// real API is chosen, so the operator can return to it and store -1.
        /// </summary>
        private void comboBox_host_api_SelectedIndexChanged(object sender, EventArgs e)
        {

            // No selection, or the placeholder, stores -1 as the host interface.
            if (comboBox_host_api.SelectedIndex < 0 ||(this.hostSelectItemIncluded && comboBox_host_api.SelectedIndex == 0))
            {
                SetupAll_Data.audioDeviceHostInterface = -1;
                return;
            }

            // Going back to the saved host API selects the saved device again, while a different
            // host API starts with no device chosen.
            if (HostApiValue[comboBox_host_api.SelectedIndex] != this.orgHostAPI)
                this.updateOutputDeviceNoSelected();
            else
                this.updateOutputDeviceOrginal();

            // Stored after the rebuild, which has already written the matching device entry
            // through the device handler.
            SetupAll_Data.audioDeviceHostInterface = HostApiValue[comboBox_host_api.SelectedIndex];
        }

        private void comboBox_OutputSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Once a real device is picked, the placeholder is removed so it can't be chosen
            // again.
            if (this.selectItemIncluded && this.comboBox_OutputSelect.SelectedIndex > 0)
            {
                selectItemIncluded = false;
                this.comboBox_OutputSelect.Items.RemoveAt(0);
            }

            // Index -1 occurs while the list is being rebuilt, so nothing is stored then; the
            // placeholder stores no device.
            if (this.comboBox_OutputSelect.SelectedIndex >= 0)
                SetupAll_Data.audioDeviceOutputDevice = this.selectItemIncluded ? "" : this.comboBox_OutputSelect.Text;
        }

        /// <summary>
        /// Runs only when the value changes, including when Load sets a saved level that differs
        /// from the designer's -30.
        /// </summary>
        private void NUD_outputLevel_ValueChanged(object sender, EventArgs e)
        {
            SetupAll_Data.audioOutputLevel = (int)this.NUD_outputLevel.Value;
        }
        private void comboBox_pttComPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The blank first item stores an empty port name.
            SetupAll_Data.pttComPort = comboBox_pttComPort.Text;
        }

        private void checkBox_pttDTR_CheckedChanged(object sender, EventArgs e)
        {
            // DTR and RTS are stored independently, so both, either or neither line can be used
            // for PTT.
            SetupAll_Data.pttDTR = checkBox_pttDTR.Checked;
        }

        private void checkBox_pttRTS_CheckedChanged(object sender, EventArgs e)
        {
            SetupAll_Data.pttRTS = checkBox_pttRTS.Checked;
        }
        private void button_ControlPanelSound_Click(object sender, EventArgs e)
        {
            // Starts mmsys.cpl through the shell, which opens the Windows Sound settings; the
            // dialog does not wait for it.
            System.Diagnostics.Process.Start("mmsys.cpl");
        }

        /// <summary>
        /// The keying style is written only here, so Cancel has no keying style to restore.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // If no radio button is checked, keyingStyle keeps its previous value.
            if (radioButton_keyingStyleOOK.Checked)
                SetupAll_Data.keyingStyle = 0;
            else if (radioButton_keyingStyleFSK250.Checked)
                SetupAll_Data.keyingStyle = -250;
            else if (radioButton_keyingStyleFSK400.Checked)
                SetupAll_Data.keyingStyle = -400;


            // Writes the selected host API index, its stored type and the device text to the
            // console.
            Console.WriteLine("");
            Console.WriteLine("comboBox_host_api.SelectedIndex " + this.comboBox_host_api.SelectedIndex.ToString());
            Console.WriteLine("HostApiValue[comboBox_host_api.SelectedIndex] " + HostApiValue[comboBox_host_api.SelectedIndex].ToString());
            Console.WriteLine("comboBox_OutputSelect.Text  " + this.comboBox_OutputSelect.Text);
            // The button's DialogResult is OK, so the FormClosed handler sees OK and leaves the
            // live values in place.
            this.Close();
        }

        /// <summary>
        /// This restores every setting the handlers wrote live during the dialog.
        /// </summary>
        private void button_cancel_Click(object sender, EventArgs e)
        {

            // Closing with Cancel can run this twice, from the click and again from FormClosed;
            // the second pass writes the same values.
            SetupAll_Data.audioOutputLevel = orgAudioOutputLevel;
            SetupAll_Data.audioDeviceHostInterface = orgHostAPI;
            SetupAll_Data.audioDeviceOutputDevice = orgOutputDevice;
            SetupAll_Data.pttDTR = orgPttDTR;
            SetupAll_Data.pttRTS = orgPttRTS;
            SetupAll_Data.pttComPort = orgPttComPort;
        }

        /// <summary>
        /// Closed any way but OK, by Cancel, Esc or the title bar's close button, the dialog
        /// restores what it wrote live.
        /// </summary>
        private void SetupAll_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
                button_cancel_Click(sender, e);
        }

        private void button_pttTest800_Click(object sender, EventArgs e)
        {
            // Invokes the constructor's callback while the dialog stays open; the current edits
            // are already in SetupAll_Data when it runs.
            pttTestStart();
        }
    }
}
