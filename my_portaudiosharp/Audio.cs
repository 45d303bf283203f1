using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace my_portaudiosharp
{
	/// <summary>
	/// One PortAudio stream of interleaved float32 samples that calls the given callback for each
	/// buffer. Start opens and starts it on the devices given, Stop stops and closes it.
	/// </summary>
	public class Audio
	{
		private int inputChannels;
		private int outputChannels;
		private double sampleRate;
		private uint framesPerBuffer;
		private PortAudio.PaStreamCallbackDelegate callback;

		// Held here so the delegate outlives every call the library makes to it.
		private PortAudio.PaStreamCallback streamCallback;
		private IntPtr stream = IntPtr.Zero;

		public Audio(int inputChannels, int outputChannels, int sampleRate, int framesPerBuffer,
			PortAudio.PaStreamCallbackDelegate callback)
		{
			this.inputChannels = inputChannels;
			this.outputChannels = outputChannels;
			this.sampleRate = sampleRate;
			this.framesPerBuffer = (uint)framesPerBuffer;
			this.callback = callback;
			this.streamCallback = new PortAudio.PaStreamCallback(streamCallbackHandler);
		}

		private PortAudio.PaStreamCallbackResult streamCallbackHandler(IntPtr input, IntPtr output,
			ulong frameCount, IntPtr timeInfo, PortAudio.PaStreamCallbackFlags statusFlags, IntPtr userData)
		{
			// The library's own thread joins the runtime here; as a background thread it does not
			// hold the program open at exit.
			Thread.CurrentThread.IsBackground = true;
			PortAudio.PaStreamCallbackTimeInfo time = (PortAudio.PaStreamCallbackTimeInfo)Marshal.PtrToStructure(
				timeInfo, typeof(PortAudio.PaStreamCallbackTimeInfo));
			return callback(input, output, (uint)frameCount, ref time, statusFlags, userData);
		}

		/// <summary>
		/// Opens no input when the input channels are 0. A stream that fails to open or start is
		/// reported on the console and left closed, so no callback comes.
		/// </summary>
		public void Start(int inputDevice, int outputDevice)
		{
			Stop();

			PortAudio.PaStreamParameters[] input = null;
			if (inputChannels > 0)
				input = new PortAudio.PaStreamParameters[] { parameters(inputDevice, inputChannels,
					PortAudio.Pa_GetDeviceInfo(inputDevice).defaultHighInputLatency) };
			PortAudio.PaStreamParameters[] output = new PortAudio.PaStreamParameters[] { parameters(outputDevice,
				outputChannels, PortAudio.Pa_GetDeviceInfo(outputDevice).defaultHighOutputLatency) };

			int error = PortAudio.Pa_OpenStream(out stream, input, output, sampleRate, framesPerBuffer, 0,
				streamCallback, IntPtr.Zero);
			if (error != 0)
				stream = IntPtr.Zero;
			else
				error = PortAudio.Pa_StartStream(stream);
			if (error != 0)
			{
				Console.WriteLine("PortAudio: " + PortAudio.errorText(error));
				Stop();
			}
		}

		public void Stop()
		{
			if (stream == IntPtr.Zero)
				return;
			PortAudio.Pa_StopStream(stream);
			PortAudio.Pa_CloseStream(stream);
			stream = IntPtr.Zero;
		}

		private static PortAudio.PaStreamParameters parameters(int device, int channels, double latency)
		{
			PortAudio.PaStreamParameters p = new PortAudio.PaStreamParameters();
			p.device = device;
			p.channelCount = channels;
			p.sampleFormat = PortAudio.paFloat32;
			p.suggestedLatency = latency;
			return p;
		}
	}
}
