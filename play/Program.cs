// The start: builds the first scene and runs frames on typed commands, one a line, from standard
// input or from the file named as the argument.
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.Reset();
        using (TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
        {
            Player.Run(input);
        }
        Engine.Quit();
    }
}
