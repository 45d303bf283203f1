namespace pi4_parameters
{
    public class pi4Consts
    {
        public static readonly int sampleRate = 6000;
        public static readonly int symbolLength = 1000;
        public static readonly int symbols = 146;
        public static readonly int defaultFftOverlays = 2;

        /// <summary>
        /// The characters of a PI4 message, in the order of their values 0 to 37.
        /// </summary>
        public static readonly string characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ /";

        /// <summary>
        /// Gap between tones: 40 * 6000 / 1024 = 234.375 Hz.
        /// </summary>
        public static readonly double mgmDistance = 40.0 * sampleRate / 1024;
    }
}
