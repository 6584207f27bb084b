// The start: loads the game's scene and runs its frames, 60 to a simulated second, reading a
// person's commands from standard input, one a line, and printing the screen after each.
// Commands: wait SECONDS | tap PATH | type TEXT | drag X Y | fire | release | key NAME | gui X Y | show | quit
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        PlayerPrefs.UseFile("game.prefs");
        Scene.Load();
        Engine.Frame(Scene.FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            float[] xy = Array.ConvertAll(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries), w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0);
            try
            {
                switch (words[0])
                {
                    case "wait": Scene.Wait(xy[0]); break;
                    case "tap": if (!Scene.Tap(rest)) Console.WriteLine("nothing to tap at " + rest); break;
                    case "type": Scene.Type(rest); break;
                    case "drag": Scene.Drag(xy[0], xy[1]); break;
                    case "fire": Scene.Fire(true); break;
                    case "release": Scene.Fire(false); break;
                    case "key": Scene.Key(Enum.Parse<KeyCode>(rest, true)); break;
                    case "gui": Scene.Gui(xy[0], xy[1]); break;
                    case "show": break;
                    default: Console.WriteLine("commands: wait SECONDS | tap PATH | type TEXT | drag X Y | fire | release | key NAME | gui X Y | show | quit"); continue;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("[error] " + e);
            }
            Console.Write(Scene.Describe());
        }
        PlayerPrefs.Save();
    }
}
