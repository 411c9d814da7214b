// The host program: starts the game in MainMenu (or the scene named on the command line) and
// runs one typed command a line from standard input until `quit` or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "MainMenu";
        Scenes.Register();
        if (!Host.HasScene(scene))
        {
            Console.Error.WriteLine("unknown scene: " + scene);
            return 1;
        }
        Host.LoadScene(scene);
        Console.WriteLine("scene " + scene + " loaded; commands: frames, click, buy, touch, drag, release, type, show, quit");
        string line;
        while ((line = Console.ReadLine()) != null && Commands.Run(line)) { }
        return 0;
    }
}
