using System;

/// <summary>
/// The start: loads the scene "Winter" and plays it from commands typed one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.WriteLine("Winter. Commands: tap, double, hold S, swipe up, swipe down, click NAME, wait S, pass, hit, eat, quit.");
        Play.Start();
        string line;
        while ((line = Console.ReadLine()) != null && Play.Command(line))
        {
        }
    }
}
