using System;

namespace ConsoleAdventure.Input;

public static class Input
{
    // the key pressed since the last frame, none when no key waits
    public static ConsoleKey Key { get; set; }

    public static void HandleInput()
    {
        // Reads one key per frame at most; true stops it echoing.
        Key = Console.KeyAvailable ? Console.ReadKey(true).Key : default;
    }
}
