// The host: loads the scene, runs the first frame, then reads the player's input commands, one a
// line, from standard input until it ends.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Load();
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}
