// The start: loads the game's scene and runs the commands read from standard input (see README.md).
using System;

public static class Program
{
    public static void Main()
    {
        Game.Load();
        Game.Run(Console.In);
    }
}
