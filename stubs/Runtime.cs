// Stand-in for the Unity engine (not Unity itself): time, maths, the log, the saved prefs, particles
// and sound, written from what src/ calls. The log and the prefs are files beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// Writes to Player.log beside the program, begun anew each run, as a built player does.
    /// </summary>
    public static class Debug
    {
        public static readonly string LogPath = Path.Combine(AppContext.BaseDirectory, "Player.log");

        static Debug()
        {
            File.WriteAllText(LogPath, "");
        }

        public static void Log(object message)
        {
            File.AppendAllText(LogPath, message + Environment.NewLine);
        }
    }

    /// <summary>
    /// Keeps its values in PlayerPrefs.txt beside the program, one "key=value" a line, so that they
    /// outlast a run.
    /// </summary>
    public static class PlayerPrefs
    {
        public static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, string> Read()
        {
            var values = new Dictionary<string, string>();
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] pair = line.Split('=', 2);
                    values[pair[0]] = pair[1];
                }
            }
            return values;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Read().TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Dictionary<string, string> values = Read();
            values[key] = value.ToString(CultureInfo.InvariantCulture);
            var lines = new List<string>();
            foreach (var pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A device: a clip played is written to the log by its name.
    /// </summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("Sound: " + clip.name);
        }
    }
}
