// Stand-in for the WAV-saving helper script: writes an AudioClip as a 16-bit PCM WAV file.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class SavWav
{
    private const int HeaderSize = 44;

    /// <summary>
    /// Writes the clip's samples (GetData) to filename, adding ".wav" when the name lacks it and
    /// creating the folder. The RIFF header carries the clip's channels and frequency. Returns false
    /// when there is no clip or the file cannot be written.
    /// </summary>
    public static bool Save(string filename, AudioClip clip)
    {
        if (clip == null || string.IsNullOrEmpty(filename))
        {
            Debug.LogError("SavWav.Save: no clip or no file name");
            return false;
        }
        if (!filename.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
        {
            filename += ".wav";
        }
        try
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(filename));
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            int channels = Math.Max(1, clip.channels);
            float[] samples = new float[clip.samples * channels];
            clip.GetData(samples, 0);

            using (FileStream file = new FileStream(filename, FileMode.Create, FileAccess.Write))
            using (BinaryWriter writer = new BinaryWriter(file))
            {
                int dataSize = samples.Length * 2;
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write(HeaderSize - 8 + dataSize);
                writer.Write(Encoding.ASCII.GetBytes("WAVE"));
                writer.Write(Encoding.ASCII.GetBytes("fmt "));
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)channels);
                writer.Write(clip.frequency);
                writer.Write(clip.frequency * channels * 2);
                writer.Write((short)(channels * 2));
                writer.Write((short)16);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write(dataSize);
                foreach (float sample in samples)
                {
                    float clamped = Math.Max(-1f, Math.Min(1f, sample));
                    writer.Write((short)Math.Round(clamped * short.MaxValue));
                }
            }
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError("SavWav.Save: " + filename + ": " + e.Message);
            return false;
        }
    }
}
