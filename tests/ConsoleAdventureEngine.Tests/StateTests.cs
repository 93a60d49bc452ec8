/*
 * Drives each game state one frame at a time. The key is set in the shared Input.Key, then Update
 * runs while its console output is captured as screen rows.
 */
using System;
using ConsoleAdventure.Input;
using ConsoleAdventure.Render;
using Xunit;

public class StateTests
{
    static string[] Update(IState state, ConsoleKey key)
    {
        Input.Key = key;
        return Screen.Capture(() => state.Update(0.5f));
    }

    [Fact]
    public void IntroDrawsTheCubeShadedByDepth()
    {
        string screen = string.Concat(Update(new IntroState(new Renderer(80, 24)), default));

        Assert.Contains('O', screen);
        Assert.Contains('+', screen);
    }

    [Fact]
    public void LevelWalksForwardAndTurns()
    {
        var level = new LevelState(new Renderer(80, 24));
        string start = string.Concat(Update(level, default));
        string ahead = "";
        // '@' needs a depth below 20/7 ≈ 2.86. The start frame has none, and five 0.5 steps
        // forward bring some edges that near.
        for (int i = 0; i < 5; i++) ahead = string.Concat(Update(level, ConsoleKey.UpArrow));

        Assert.DoesNotContain('@', start);
        Assert.Contains('@', ahead);

        // turning right moves the picture left
        string turned = string.Concat(Update(level, ConsoleKey.RightArrow));
        // Each row is 80 chars once colour codes are stripped, so index % 80 is the column of the
        // first '@'.
        Assert.True(turned.IndexOf('@') % 80 < ahead.IndexOf('@') % 80);
    }

    [Fact]
    public void MazeMovesThePlayerUntilAWallAndSaysSolvedOnTheExit()
    {
        var maze = new MazeState();

        // Moving up from S meets a wall, so the player stays at column 1 of row 1.
        Assert.Equal('@', Update(maze, ConsoleKey.UpArrow)[1][1]);
        string[] rows = Update(maze, ConsoleKey.RightArrow);
        Assert.Equal('@', rows[1][2]);
        Assert.DoesNotContain(rows, row => row.Contains("solved"));

        // This route passes around the inner walls and ends on E at column 9, row 3; rows[^1] is
        // the status line under the maze.
        foreach (char key in "RRRDDRRUURRDD")
        {
            rows = Update(maze, key == 'R' ? ConsoleKey.RightArrow : key == 'D' ? ConsoleKey.DownArrow : ConsoleKey.UpArrow);
        }

        Assert.Equal('@', rows[3][9]);
        Assert.Contains("solved", rows[^1]);
    }
}
