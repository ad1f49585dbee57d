// Stand-in for the audio toolkit: keeps what is playing, the music and the pause state; clips have no sound and length 0.
using System.Collections.Generic;
using UnityEngine;

public class AudioObject
{
    public float clipLength { get { return 0f; } }
}

public static class AudioController
{
    static readonly HashSet<string> playing = new HashSet<string>();
    public static string Music { get; private set; }
    public static bool IsPaused { get; private set; }

    public static AudioObject Play(string audioID) { playing.Add(audioID); return new AudioObject(); }
    public static void Stop(string audioID) { playing.Remove(audioID); }
    public static void Stop(string audioID, float fadeOut) { Stop(audioID); }
    public static bool IsPlaying(string audioID) { return playing.Contains(audioID); }
    public static AudioObject PlayMusic(string audioID) { Music = audioID; return new AudioObject(); }
    public static void StopMusic(float fadeOut) { Music = null; }
    public static void PauseAll() { IsPaused = true; }
    public static void UnpauseAll() { IsPaused = false; }
}
