// Stand-in for the audio toolkit's AudioController: it prints what it plays or stops and keeps the
// music that plays.
using System;

public static class AudioController
{
    public static string music;

    public static void Play(string name)
    {
        Console.WriteLine("sound: " + name);
    }

    public static void Stop(string name)
    {
        Console.WriteLine("sound stops: " + name);
    }

    public static void Stop(string name, float fadeOut)
    {
        Console.WriteLine("sound stops: " + name + " over " + fadeOut + " s");
    }

    public static void PlayMusic(string name)
    {
        music = name;
        Console.WriteLine("music: " + name);
    }

    public static void StopMusic(float fadeOut)
    {
        music = null;
        Console.WriteLine("music stops over " + fadeOut + " s");
    }
}
