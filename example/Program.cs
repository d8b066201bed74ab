using System;

/// <summary>
/// Starts the game as Unity would, at the "Menu" scene, then plays the actions read from standard
/// input, one a line, until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Player.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Player.Do(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot do \"" + line + "\": " + e.Message);
            }
        }
    }
}
