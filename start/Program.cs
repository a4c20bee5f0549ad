/*
 * The program's start: builds the scene, then plays the user's actions from standard input until
 * it ends (see Actions for the action lines).
 */
using System;

public static class Program
{
    public static void Main()
    {
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Actions.Do(line));
        }
    }
}
