// Stand-in for the sound service: it keeps and logs the track that would play.
using UnityEngine;

public static class AudioManager
{
    public static string music;
    public static float volume;

    public static void PlayMusic(string name, float vol)
    {
        music = name;
        volume = vol;
        Debug.Log("Music: " + name + " at " + vol);
    }
}
