using System;

/// <summary>
/// Starts the game and reads one command a line from standard input until quit or the end of
/// the input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var host = new Host(Console.Out);
        string line;
        while (!host.quit && (line = Console.ReadLine()) != null)
        {
            host.Execute(line);
        }
        if (!host.quit)
        {
            host.Execute("quit");
        }
    }
}
