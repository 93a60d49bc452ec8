/*
 * Runs the console game loop. Each pass checks the window size, reads input and handles the system
 * keys, then updates the current state with the elapsed seconds and writes an FPS readout over the
 * frame. One renderer is shared by every state, and F1 to F3 replace the state with a new
 * instance.
 */
using System;
using System.Threading;
using ConsoleAdventure.Input;
using ConsoleAdventure.Render;

class Program
{
    static int currentWidth;
    static int currentHeight;

    static readonly Renderer renderer = new Renderer(Console.WindowWidth, Console.WindowHeight);
    static DateTime lastFrameTime = DateTime.Now;
    static readonly FpsCounter fpsCounter = new FpsCounter();
    static IState currentState = new DummyState();

    static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Console.CursorVisible = false; // no blinking cursor -> disable!

        currentWidth = Console.WindowWidth;
        currentHeight = Console.WindowHeight;

        currentState = new LevelState(renderer);

        while (true)
        {            
            CheckSize();

            // takes care of where what key is pressed and handles the key value
            Input.HandleInput();

            // exit the game
            HandleSystemInput();

            // Seconds since the previous pass. On the first pass this also counts the time since
            // static initialisation.
            float deltaTime = UpdateTime();

            currentState.Update(deltaTime);

            fpsCounter.Update(deltaTime);
            // Written after the state update so the readout sits on top of the frame in the top
            // left corner.
            DrawFpsDirectly(fpsCounter.Value);

            // limit CPU usage
            Thread.Sleep(10);
        }
    }

    static void HandleSystemInput()
    {
        // Reads the key left by Input.HandleInput earlier in the same pass.
        switch (Input.Key)
        {
            case ConsoleKey.Escape:
                Environment.Exit(0);
                break;

            // change gamestate by hand
            case ConsoleKey.F1:
                // Clearing first removes the old state's output before the new state draws.
                Console.Clear();
                currentState = new LevelState(renderer);
                break;
            case ConsoleKey.F2:
                Console.Clear();
                currentState = new IntroState(renderer);
                break;
            case ConsoleKey.F3:
                Console.Clear();
                currentState = new MazeState();
                break;
        }
    }

    static void DrawFpsDirectly(int fps)
    {
        Console.SetCursorPosition(0, 0);
        Console.Write($"FPS: {fps:D3}");
    }

    static float UpdateTime()
    {
        DateTime now = DateTime.Now;
        float deltaTime = (float)(now - lastFrameTime).TotalSeconds;
        lastFrameTime = now;

        return deltaTime;
    }

    static void CheckSize()
    {
        int w = Console.WindowWidth;
        // Two rows are kept out of the renderer size. Because currentHeight starts at the full
        // height, the first call always differs, so it resizes the renderer and clears the
        // console.
        int h = Console.WindowHeight - 2;

        if (w == currentWidth && h == currentHeight) return;

        currentWidth = w;
        currentHeight = h;

        renderer.Resize(currentWidth, currentHeight);
        Console.Clear();
    }
}
