/*
 * Holds program-wide settings (logging, audio device and output level, serial-port line keying,
 * keying style) in static fields behind properties whose setters raise a static event only when
 * the new value differs from the stored one. The value is stored before the event is raised, so
 * handlers that read the property back see the new value, and every event is raised with a null
 * sender. Some properties share one event, so a handler cannot tell which of them changed.
 * Read-only path properties derive file and folder names from loggingPath.
 */
using System;

namespace setupAll_data
{
    public delegate void ChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Unlike ChangedEventHandler, this carries the host API index and the device name, so
    /// subscribers do not need to read the settings back.
    /// </summary>
    public delegate void ChangedOutputDeviceEventHandler(object sender, int hostApi, 
        string outputDevice);

    public class SetupAll_Data
    {
        private static int _loggingLevel = 0;
        private static string _loggingPath = "";
        private static string _WavOutFolder = "";

        public static int loggingLevel
        {
            set
            {
                int oldValue = _loggingLevel;
                _loggingLevel = value;
                // Reassigning the same value raises nothing, because string and int equality
                // compare by value here.
                if (oldValue != value && logChanged != null)
                    logChanged(null, EventArgs.Empty);
            }
            get
            {
                return _loggingLevel;
            }
        }

        public static string loggingPath
        {
            set
            {
                string oldValue = _loggingPath;
                _loggingPath = value;
                if (oldValue != value && logChanged != null)
                    logChanged(null, EventArgs.Empty);
            }
            get
            {
                return _loggingPath;
            }
        }

        public static string WavOutFolder
        {
            set
            {
                string oldValue = _WavOutFolder;
                _WavOutFolder = value;
                // Changes to this folder raise logChanged, the same event as the logging level and
                // path, since it has no event of its own.
                if (oldValue != value && logChanged != null)
                    logChanged(null, EventArgs.Empty);
            }
            get
            {
                return _WavOutFolder;
            }
        }

        public static event ChangedEventHandler logChanged;

        /// <summary>
        /// Starts at -1 and the device name starts empty, so the first assignment of any real index
        /// or name raises audioDeviceChanged.
        /// </summary>
        private static int _audioDeviceHostInterface = -1;
        private static string _audioDeviceOutputDevice = "";
        private static int _audioOutputLevel = 0;

        public static int audioDeviceHostInterface
        {
            set
            {
                int oldValue = _audioDeviceHostInterface;
                _audioDeviceHostInterface = value;
                if (oldValue != value && audioDeviceChanged != null)
                    audioDeviceChanged(null, _audioDeviceHostInterface, "");
            }
            get
            {
                return _audioDeviceHostInterface;
            }
        }

        public static string audioDeviceOutputDevice
        {
            set
            {
                string oldValue = _audioDeviceOutputDevice;
                _audioDeviceOutputDevice = value;
                if (oldValue != value && audioDeviceChanged != null)
                    audioDeviceChanged(null, _audioDeviceHostInterface, 
                        _audioDeviceOutputDevice);
            }
            get
            {
                return _audioDeviceOutputDevice;
            }
        }

        public static int audioOutputLevel
        {
            set
            {
                int oldValue = _audioOutputLevel;
                _audioOutputLevel = value;
                if (oldValue != value && audioLevelChanged != null)
                    audioLevelChanged(null, EventArgs.Empty);
            }
            get
            {
                return _audioOutputLevel;
            }
        }

        public static event ChangedOutputDeviceEventHandler audioDeviceChanged;
        public static event ChangedEventHandler audioLevelChanged;

        /// <summary>
        /// Starts as null, so setting null first raises nothing, while setting any string, even "",
        /// counts as a change and raises comPortChanged.
        /// </summary>
        private static string _pttComPort;
        private static bool _pttDTR = false;
        private static bool _pttRTS = false;

        public static string pttComPort
        {
            set
            {
                string oldValue = _pttComPort;
                _pttComPort = value;
                if (oldValue != value && comPortChanged != null)
                    comPortChanged(null, EventArgs.Empty);
            }
            get
            {
                return _pttComPort;
            }
        }

        public static bool pttDTR
        {
            set
            {
                bool oldValue = _pttDTR; 
                _pttDTR = value;
                // DTR, RTS and the port name all raise comPortChanged, so one handler has to
                // re-read all three values.
                if (oldValue != value && comPortChanged != null)
                    comPortChanged(null, EventArgs.Empty);
            }
            get
            {
                return _pttDTR;
            }
        }

        public static bool pttRTS
        {
            set
            {
                bool oldValue = _pttRTS;
                _pttRTS = value;
                if (oldValue != value && comPortChanged != null)
                    comPortChanged(null, EventArgs.Empty);
            }
            get
            {
                return _pttRTS;
            }
        }

        public static event ChangedEventHandler comPortChanged;

        /// <summary>
        /// Any assignment of a value other than this initial one raises keyingStyleChanged.
        /// </summary>
        private static int _keyingStyle = -250;

        public static int keyingStyle
        {
            set
            {
                int oldValue = _keyingStyle;
                _keyingStyle = value;
                if (oldValue != value && keyingStyleChanged != null)
                    keyingStyleChanged(null, EventArgs.Empty);
            }
            get
            {
                return _keyingStyle;
            }
        }

        public static event ChangedEventHandler keyingStyleChanged;

        public static string filenameWithPathToDecodedLog
        {
            get
            {
                // TrimEnd strips every trailing backslash before exactly one is added, so
                // "D:\Logs" and "D:\Logs\\" both give "D:\Logs\Decoded.log". An empty loggingPath
                // gives "\Decoded.log", and a null one makes the getter throw
                // NullReferenceException.
                return loggingPath.TrimEnd(new char[] { '\\' }) + "\\Decoded.log";
            }
        }

        public static string filenameWithPathToDebugLog
        {
            get
            {
                return loggingPath.TrimEnd(new char[] { '\\' }) + "\\Debug.log";
            }
        }

        public static string filenameWithPathToBeacons
        {
            get
            {
                return loggingPath.TrimEnd(new char[] { '\\' }) + "\\Beacons.csv";
            }
        }

        /// <summary>
        /// This is a method while its neighbours are properties, and it returns the logging folder
        /// with exactly one trailing backslash.
        /// </summary>
        public static String pathToPIRXDir()
        {
            return loggingPath.TrimEnd(new char[] { '\\' }) + "\\";
        }

        public static string pathToPicsDir
        {
            get
            {
                // This ends in a backslash so a file name can be appended directly, while
                // pathToWavDir below ends without one.
                return loggingPath.TrimEnd(new char[] { '\\' }) + "\\Pics\\";
            }
        }

        public static string pathToWavDir
        {
            get
            {
                return loggingPath.TrimEnd(new char[] { '\\' }) + "\\Wav";
            }
        }
    }
}
