using System;
using System.Runtime.InteropServices;

namespace my_portaudiosharp
{
	/// <summary>
	/// Thin binding of the PortAudio C library (libportaudio.so.2) with the calls the program
	/// makes. The structs follow portaudio.h on 64-bit Linux, where C unsigned long is 64 bits.
	/// </summary>
	public static class PortAudio
	{
		private const string library = "libportaudio.so.2";

		public enum PaHostApiTypeId
		{
			paInDevelopment = 0, paDirectSound = 1, paMME = 2, paASIO = 3, paSoundManager = 4,
			paCoreAudio = 5, paOSS = 7, paALSA = 8, paAL = 9, paBeOS = 10, paWDMKS = 11, paJACK = 12,
			paWASAPI = 13, paAudioScienceHPI = 14
		}

		public enum PaStreamCallbackResult { paContinue = 0, paComplete = 1, paAbort = 2 }

		[Flags]
		public enum PaStreamCallbackFlags : ulong
		{
			paInputUnderflow = 0x01, paInputOverflow = 0x02, paOutputUnderflow = 0x04,
			paOutputOverflow = 0x08, paPrimingOutput = 0x10
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct PaStreamCallbackTimeInfo
		{
			public double inputBufferAdcTime;
			public double currentTime;
			public double outputBufferDacTime;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct PaDeviceInfo
		{
			public int structVersion;
			[MarshalAs(UnmanagedType.LPStr)] public string name;
			public int hostApi;
			public int maxInputChannels;
			public int maxOutputChannels;
			public double defaultLowInputLatency;
			public double defaultLowOutputLatency;
			public double defaultHighInputLatency;
			public double defaultHighOutputLatency;
			public double defaultSampleRate;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct PaHostApiInfo
		{
			public int structVersion;
			public PaHostApiTypeId type;
			[MarshalAs(UnmanagedType.LPStr)] public string name;
			public int deviceCount;
			public int defaultInputDevice;
			public int defaultOutputDevice;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct PaStreamParameters
		{
			public int device;
			public int channelCount;
			public ulong sampleFormat;
			public double suggestedLatency;
			public IntPtr hostApiSpecificStreamInfo;
		}

		internal const ulong paFloat32 = 0x01;

		/// <summary>
		/// The callback as the program writes it: the frame count comes as 32 bits and the time
		/// information by reference.
		/// </summary>
		public delegate PaStreamCallbackResult PaStreamCallbackDelegate(IntPtr input, IntPtr output,
			uint frameCount, ref PaStreamCallbackTimeInfo timeInfo, PaStreamCallbackFlags statusFlags,
			IntPtr userData);

		/// <summary>
		/// The callback as the library calls it.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		internal delegate PaStreamCallbackResult PaStreamCallback(IntPtr input, IntPtr output,
			ulong frameCount, IntPtr timeInfo, PaStreamCallbackFlags statusFlags, IntPtr userData);

		[DllImport(library, EntryPoint = "Pa_Initialize")]
		private static extern int initialize();

		[DllImport(library)]
		private static extern int Pa_Terminate();

		[DllImport(library, EntryPoint = "Pa_GetVersionText")]
		private static extern IntPtr getVersionText();

		[DllImport(library, EntryPoint = "Pa_GetHostApiCount")]
		private static extern int getHostApiCount();

		[DllImport(library, EntryPoint = "Pa_GetDeviceCount")]
		private static extern int getDeviceCount();

		[DllImport(library, EntryPoint = "Pa_GetDeviceInfo")]
		private static extern IntPtr getDeviceInfo(int device);

		[DllImport(library, EntryPoint = "Pa_GetHostApiInfo")]
		private static extern IntPtr getHostApiInfo(int hostApi);

		[DllImport(library, EntryPoint = "Pa_GetErrorText")]
		private static extern IntPtr getErrorText(int error);

		// A null array passes a null pointer: no input or no output.
		[DllImport(library)]
		internal static extern int Pa_OpenStream(out IntPtr stream, PaStreamParameters[] inputParameters,
			PaStreamParameters[] outputParameters, double sampleRate, ulong framesPerBuffer,
			ulong streamFlags, PaStreamCallback streamCallback, IntPtr userData);

		[DllImport(library)]
		internal static extern int Pa_StartStream(IntPtr stream);

		[DllImport(library)]
		internal static extern int Pa_StopStream(IntPtr stream);

		[DllImport(library)]
		internal static extern int Pa_CloseStream(IntPtr stream);

		/// <summary>
		/// The library is ended again when the process exits: a callback thread stays joined to
		/// the runtime until then, and Mono would wait for it for ever.
		/// </summary>
		public static int Pa_Initialize()
		{
			int error = initialize();
			if (error == 0)
				AppDomain.CurrentDomain.ProcessExit += terminate;
			return error;
		}

		private static void terminate(object sender, EventArgs e)
		{
			Pa_Terminate();
		}

		public static string PortAudio_GetVersionText()
		{
			return Marshal.PtrToStringAnsi(getVersionText());
		}

		public static int PortAudio_GetHostApiCount()
		{
			return getHostApiCount();
		}

		public static int portAudio_GetDeviceCount()
		{
			return getDeviceCount();
		}

		public static PaDeviceInfo Pa_GetDeviceInfo(int device)
		{
			return (PaDeviceInfo)Marshal.PtrToStructure(getDeviceInfo(device), typeof(PaDeviceInfo));
		}

		public static PaHostApiInfo Pa_GetHostApiInfo(int hostApi)
		{
			return (PaHostApiInfo)Marshal.PtrToStructure(getHostApiInfo(hostApi), typeof(PaHostApiInfo));
		}

		internal static string errorText(int error)
		{
			return Marshal.PtrToStringAnsi(getErrorText(error));
		}
	}
}
