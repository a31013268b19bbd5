using System;

/// <summary>
/// Plays one level: dotnet run --project example -- LEVEL, with the player's commands on standard
/// input, one a line, and a status line after each.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int number;
        if (args.Length != 1 || !int.TryParse(args[0], out number) || number < 1 || number > 6)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- LEVEL (1 to 6)");
            return 1;
        }

        LevelScene scene = new LevelScene(number);
        Console.WriteLine(scene.Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(scene.Run(line));
        }
        scene.Quit();
        return 0;
    }
}
