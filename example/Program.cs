using System;

/// <summary>
/// Starts the level and plays one command a line from standard input: click NAME, press NAME
/// METHOD, wait SECONDS. Each command is answered with the screen.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var level = new Level();
        Console.WriteLine(level.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(level.Run(line));
        }
    }
}
