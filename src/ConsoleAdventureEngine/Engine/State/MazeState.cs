using System;
using System.Text;
using ConsoleAdventure.Input;

public class MazeState : IState
{
    // '#' walls, 'S' the start, 'E' the exit
    static readonly string[] Maze =
    {
        "###########",
        "#S    #   #",
        "# ### # # #",
        "#   #   #E#",
        "###########",
    };

    int _playerX;
    int _playerY;

    public MazeState()
    {
        // Without an 'S', FindIndex gives -1 and the next line throws.
        _playerY = Array.FindIndex(Maze, row => row.Contains('S'));
        _playerX = Maze[_playerY].IndexOf('S');
    }

    public void Update(float deltaTime)
    {
        switch (Input.Key)
        {
            case ConsoleKey.UpArrow: TryMove(0, -1); break;
            case ConsoleKey.DownArrow: TryMove(0, 1); break;
            case ConsoleKey.LeftArrow: TryMove(-1, 0); break;
            case ConsoleKey.RightArrow: TryMove(1, 0); break;
        }

        // no renderer here: the maze goes straight to the console, from row 1 on
        var output = new StringBuilder();
        for (int y = 0; y < Maze.Length; y++)
        {
            char[] row = Maze[y].ToCharArray();
            // Works on a copy, so the '@' never sticks in Maze.
            if (y == _playerY) row[_playerX] = '@';
            output.Append($"\x1b[{y + 2};1H").Append(row);
        }

        // the line under the maze, cleared once the player steps off the exit
        output.Append($"\x1b[{Maze.Length + 2};1H\x1b[K");
        // Tests the maze cell under the player, not the drawn '@'.
        if (Maze[_playerY][_playerX] == 'E')
        {
            output.Append("The maze is solved!");
        }

        Console.Write(output.ToString());
    }

    void TryMove(int dx, int dy)
    {
        // No bounds check: the '#' border keeps every move inside the grid.
        if (Maze[_playerY + dy][_playerX + dx] == '#') return;

        _playerX += dx;
        _playerY += dy;
    }
}
