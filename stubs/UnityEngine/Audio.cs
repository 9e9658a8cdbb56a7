// Stand-in for the Unity engine (UnityEngine): audio clips and sources that play through time,
// WWW reading file:// urls (MP3 decoded with NLayer, PCM WAV), and a microphone that fills with
// the sound of the WAV file named by MIC_WAV (silence where there is none).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum AudioType { MPEG, WAV }

    public class AudioClip : Object
    {
        internal float[] data;
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }

        // Offsets count samples; a read or write past the end wraps around, as in Unity.
        public bool SetData(float[] values, int offsetSamples)
        {
            for (int i = 0; i < values.Length && data.Length > 0; i++) data[(offsetSamples * channels + i) % data.Length] = values[i];
            return true;
        }

        public bool GetData(float[] values, int offsetSamples)
        {
            for (int i = 0; i < values.Length && data.Length > 0; i++) values[i] = data[(offsetSamples * channels + i) % data.Length];
            return true;
        }

        internal static AudioClip FromWav(string name, byte[] bytes)
        {
            int pos = 12, channels = 1, rate = 44100;
            while (pos + 8 <= bytes.Length)
            {
                string id = Encoding.ASCII.GetString(bytes, pos, 4);
                int size = BitConverter.ToInt32(bytes, pos + 4);
                if (id == "fmt ")
                {
                    channels = BitConverter.ToInt16(bytes, pos + 10);
                    rate = BitConverter.ToInt32(bytes, pos + 12);
                }
                else if (id == "data")
                {
                    size = Math.Min(size, bytes.Length - pos - 8);
                    AudioClip clip = Create(name, size / 2 / channels, channels, rate, false, false);
                    for (int i = 0; i < clip.data.Length; i++) clip.data[i] = BitConverter.ToInt16(bytes, pos + 8 + 2 * i) / 32768f;
                    return clip;
                }
                pos += 8 + size + (size & 1);
            }
            return Create(name, 0, channels, rate, false, false);
        }

        internal static AudioClip FromMp3(string name, byte[] bytes)
        {
            using (NLayer.MpegFile mp3 = new NLayer.MpegFile(new MemoryStream(bytes)))
            {
                List<float> all = new List<float>();
                float[] buffer = new float[8192];
                int n;
                while ((n = mp3.ReadSamples(buffer, 0, buffer.Length)) > 0)
                    for (int i = 0; i < n; i++) all.Add(buffer[i]);
                AudioClip clip = Create(name, all.Count / mp3.Channels, mp3.Channels, mp3.SampleRate, false, false);
                clip.data = all.ToArray();
                return clip;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;
        public float pitch = 1;
        public float pan;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        // Play restarts a playing clip and resumes a paused one.
        public void Play()
        {
            if (clip == null) return;
            if (isPlaying) time = 0;
            else Engine.Log(name + ": play " + clip.name);
            isPlaying = true;
        }

        public void Pause()
        {
            if (isPlaying) Engine.Log(name + ": pause");
            isPlaying = false;
        }

        public void Stop()
        {
            if (isPlaying) Engine.Log(name + ": stop");
            isPlaying = false;
            time = 0;
        }

        internal void Advance(float deltaTime)
        {
            if (!isPlaying || clip == null) return;
            time += deltaTime * pitch;
            // A clip that reaches its end always stops here; there is no looping as with Unity's
            // AudioSource.loop.
            if (time >= clip.length || time < 0)
            {
                isPlaying = false;
                time = 0;
            }
        }
    }

    public class WWW
    {
        readonly byte[] bytes;
        readonly string path;
        public int size { get { return bytes == null ? 0 : bytes.Length; } }
        /// <summary>
        /// The file is read whole in the constructor, so this WWW is done as soon as it is made;
        /// Unity's WWW loads in the background.
        /// </summary>
        internal bool isDone { get { return true; } }

        public WWW(string url)
        {
            path = url.StartsWith("file://") ? url.Substring(7).Replace("%20", " ") : url;
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
        }

        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            string name = Path.GetFileName(path);
            return audioType == AudioType.MPEG ? AudioClip.FromMp3(name, bytes) : AudioClip.FromWav(name, bytes);
        }
    }

    public static class Microphone
    {
        static AudioClip recording;
        static float[] sound;
        static int soundRate, filled;
        static float startTime;

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
            string wav = Environment.GetEnvironmentVariable("MIC_WAV");
            AudioClip source = !string.IsNullOrEmpty(wav) && File.Exists(wav) ? AudioClip.FromWav("mic", File.ReadAllBytes(wav)) : null;
            sound = source == null ? new float[0] : new float[source.samples];
            // The microphone hears only the first channel of the MIC_WAV file, and deviceName is
            // ignored here.
            for (int i = 0; i < sound.Length; i++) sound[i] = source.data[i * source.channels];
            soundRate = source == null ? frequency : source.frequency;
            filled = 0;
            startTime = Time.time;
            Engine.Log("microphone: start");
            return recording;
        }

        public static int GetPosition(string deviceName)
        {
            if (recording == null) return 0;
            // With loop set, Unity wraps the position back to the clip's start; here it stops at
            // the clip's end.
            int position = Math.Min((int)((Time.time - startTime) * recording.frequency), recording.samples);
            for (; filled < position; filled++)
            {
                long i = (long)filled * soundRate / recording.frequency;
                recording.data[filled] = i < sound.Length ? sound[i] : 0;
            }
            return position;
        }

        public static void End(string deviceName)
        {
            GetPosition(deviceName);
            recording = null;
            Engine.Log("microphone: end");
        }
    }
}
