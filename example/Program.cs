// The example host: builds a level's scene, plays the engine loop and feeds the player's input, read from
// standard input one command a line.
//   dotnet run --project example -- N [pc]     level N (1 to 5); pc for keyboard and mouse controls
// Commands: key K | keyup K | mouse N | mouseup N | look DX DY | stick X Y | tap NAME | down NAME | up NAME | wait S
//           | show NAME
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    static string lastLine;
    static int repeats;

    public static int Main(string[] args)
    {
        if (args.Length < 1 || !int.TryParse(args[0], out int level) || level < 1 || level > 5)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- LEVEL(1-5) [pc] < commands");
            return 2;
        }
        // The same line logged every frame is shown once with its count.
        Engine.logHandler = line =>
        {
            if (line == lastLine) { repeats++; return; }
            Flush();
            Console.WriteLine(line);
            lastLine = line;
        };
        Scene.Load(level, args.Length > 1 && args[1] == "pc");
        // The scene's first frame runs its scripts' Starts before any input comes.
        Engine.Frame();
        string command;
        while ((command = Console.ReadLine()) != null)
        {
            string[] w = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            if (!Run(w)) Console.WriteLine("? " + command);
        }
        return 0;
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static bool Run(string[] w)
    {
        Scene scene = Scene.Current;
        switch (w[0])
        {
            case "key":
            case "keyup":
                if (w.Length < 2 || !Enum.TryParse(w[1], true, out KeyCode key)) return false;
                Input.SetKey(key, w[0] == "key");
                return true;
            case "mouse":
            case "mouseup":
                if (w.Length < 2) return false;
                Input.SetMouseButton((int)Number(w[1]), w[0] == "mouse");
                return true;
            case "look":
                if (w.Length < 3) return false;
                Input.SetAxis("Mouse X", Number(w[1]));
                Input.SetAxis("Mouse Y", Number(w[2]));
                return true;
            case "stick":
                if (w.Length < 3) return false;
                scene.player.deltaX = (int)Number(w[1]);
                scene.player.deltaY = (int)Number(w[2]);
                return true;
            case "tap":
            case "down":
            case "up":
                if (w.Length < 2) return false;
                bool answered = w[0] == "tap" ? scene.Tap(w[1]) : scene.Press(w[1], w[0] == "down");
                if (!answered) Console.WriteLine("(" + w[1] + " does not answer)");
                return true;
            case "show":
                if (w.Length < 2) return false;
                foreach (string line in Scene.Show(w[1])) Console.WriteLine(line);
                return true;
            case "wait":
                if (w.Length < 2) return false;
                Engine.Run(Number(w[1]));
                Flush();
                lastLine = null;
                Console.WriteLine("> " + Scene.Current.Status());
                return true;
        }
        return false;
    }

    static void Flush()
    {
        if (repeats > 0) Console.WriteLine("  (the line above " + repeats + " more times)");
        repeats = 0;
    }
}
