using System;
using System.IO;

namespace wavFileOutput
{
    /// <summary>
    /// Create .wav output
    /// public wavWrite() takes three inputs: file name, sample rate, and an array of sample values
    /// Given those, a .wav file is created, those samples written into it, and it is closed.
    /// Samples must be between -1.0 and 1.0
    /// </summary>
    public class wavOut
    {
        static void wavHeaderWrite(BinaryWriter binaryWriter, int sampleRate, int samplesTotal)
        {
            // Write out the .wav file header
            // Uses:     Sample rate is in samples per second
            //           samples total is the number of samples for the entire .wav file - number 
            //           of channels  times  number of samples per channel.

            // Most of the following is fixed for all .wav files.
            binaryWriter.Write(new char[4]{'R','I','F','F'}); // RIFF is the chunk ID
            // 36 counts the bytes after this field up to the samples: 4 for "WAVE", 8 + 16 for the
            // fmt chunk and 8 for the data chunk header. Each mono 16-bit sample adds 2, so 1000
            // samples give 2036. An empty array gives 36.
            int chunkSize  =36 + 2 * samplesTotal;            // File size - 8
            binaryWriter.Write(chunkSize);                    // Size of the file
            // BinaryWriter's default UTF-8 encoding writes each of these ASCII chars as one byte,
            // so every tag takes exactly 4 bytes.
            binaryWriter.Write(new char[4]{'W','A','V','E'}); // WAVE is always "WAVE" for .wav

            // 'fmt ' is formatting information
            binaryWriter.Write(new char[4]{'f','m','t',' '});  // last char is a blank space
            // 16 is the size of the PCM fmt fields that follow: two shorts, two ints and two more
            // shorts.
            int subChunk1Size = 16;                            // 16 bytes, subchunk1 size is 16
            binaryWriter.Write(subChunk1Size);
            short audioFormat = 1;                             // Audio format is PCM - 1
            binaryWriter.Write(audioFormat);
            short numChannels = 1;                             // Mono is 1
            binaryWriter.Write(numChannels);
            binaryWriter.Write(sampleRate);                    // Sample rate is an argument of the function
            // At 44100 Hz this gives 44100 * 16 * 1 / 8 = 88200 bytes per second.
            int byteRate =(sampleRate * 16 * numChannels) / 8; // Bits Per Channel determines size: 16 
            binaryWriter.Write(byteRate);                      // Byte rate is samples * channels * BitsPerSample/8
            short blockAlign = 2;                              // NumChannels * BitsPerChannel/8
            binaryWriter.Write(blockAlign);
            short bitsPerSample = 16;                          // We use 16 bit channels
            binaryWriter.Write(bitsPerSample);
            binaryWriter.Write(new char[4] {'d','a','t','a'}); // "data" is a literal
            // Must equal chunkSize - 36, or players will misread the sample count.
            int subChunk2Size = 2 * samplesTotal;              // NumSamples * NumChannels * BitsPerSample/8
            binaryWriter.Write(subChunk2Size);
        }

        public static void wavWrite(string fileName, int sampleRate, double[] samples)
        {
            Stream outputFileStrm  = new FileStream(fileName, FileMode.Create);          // Open file with "filename" string
            try
            {
                // The count is taken from the array before any sample is written, so the header
                // sizes can go out first. A null array throws here.
                int samplesTotal = samples.Length;  // Get number of samples, which really is an array length
                BinaryWriter binaryWriter = new BinaryWriter(outputFileStrm);           // Open a binary writer
                                                                                            // We are performing file io, so it is in "try" block

                wavHeaderWrite(binaryWriter, sampleRate, samplesTotal);     // Write .wav file header
                // BinaryWriter writes each short little-endian, as the format requires.
                foreach (double sample in samples)                                    // Now write out the samples.
                {                                                           //              Check for pegging
                    double sampleOutTemp;
                    short sampleOut;
                    // Clipping happens before scaling, so the product below always fits in a
                    // short.
                    if (sample <= -1.0)                                 // Pegged at -1.0 
                        sampleOut = -32768;
                    else if (sample >= 1.0)                             // Pegged at 1.0
                        sampleOut = 32767;
                    else                                                // Otherwise normal:
                    {
                        sampleOutTemp = 32767 * sample;                 // scale to the 16 bit range
                        // The cast truncates toward zero, so 0.5 * 32767 = 16383.5 becomes 16383.
                        sampleOut = (short)sampleOutTemp;               // Convert double to short.
                    }
                    binaryWriter.Write(sampleOut);                      // And Finally Write out the sample in a 16 bit container
                }
            }
            catch (SystemException fileException)
            {
                // Any SystemException, including a null array, propagates to the caller.
                throw fileException;                                    // Catch any .NET File class errors.
            }
            finally
            {
                outputFileStrm.Close();                                 // Close the file, also after an error
            }
        }
    }
}
