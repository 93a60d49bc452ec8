/*
 * Draws into a 21 × 11 Renderer and reads the frame back through Screen.Capture, to check depth
 * testing, near-plane rejection, clearing, resizing and shading.
 */
using ConsoleAdventure.Geometry;
using ConsoleAdventure.Render;
using Xunit;

public class RendererTests
{
    // a 21 x 11 buffer: the view axis falls on row 5, column 10
    readonly Renderer _renderer = new Renderer(21, 11);

    /// <summary>
    /// Ends at x = ±0.2z give the same screen width at any depth, and y / z alone picks the row: 0
    /// gives row 5.
    /// </summary>
    void DrawHorizontal(float y, float z, char c)
    {
        _renderer.DrawLine3D(new Vector3(-0.2f * z, y, z), new Vector3(0.2f * z, y, z), c, 255);
    }

    [Fact]
    public void NearerOfTwoCrossingLinesWinsTheSharedCell()
    {
        // The 'n' line at depth 5 crosses the 'f' line at depth 10 at column 10, row 5; above that
        // point only 'f' is drawn.
        DrawHorizontal(0, 5, 'n');
        _renderer.DrawLine3D(new Vector3(0, -4, 10), new Vector3(0, 4, 10), 'f', 255);

        string[] rows = Screen.Capture(_renderer.Draw);

        Assert.Equal('n', rows[5][10]);
        Assert.Equal('f', rows[3][10]);
    }

    [Fact]
    public void LineWithAnEndBehindTheCameraDrawsNothing()
    {
        _renderer.DrawLine3D(new Vector3(-2, 0, -5), new Vector3(2, 0, 5), 'x', 255);

        Assert.DoesNotContain('x', string.Concat(Screen.Capture(_renderer.Draw)));
    }

    [Fact]
    public void ClearBufferAndResizeResetTheBuffer()
    {
        DrawHorizontal(0, 5, 'n');
        _renderer.ClearBuffer();
        DrawHorizontal(0, 10, 'f');

        Assert.Matches("^ *f+ *$", Screen.Capture(_renderer.Draw)[5]);

        _renderer.Resize(8, 3);

        Assert.Equal(new[] { "        ", "        ", "        " }, Screen.Capture(_renderer.Draw));
    }

    [Fact]
    public void PostProcessShadesFromThePalettesFirstCharAtNearToItsLastAtFar()
    {
        // y / z of 0.8, 0.4, 0 and -0.4 gives rows 1, 3, 5 and 7. Depths 5, 7.5, 10 and 40 give t
        // 0, 0.5, 1 and a clamped 1, so the chars are n, m, f, f.
        DrawHorizontal(4, 5, 'x');
        DrawHorizontal(3, 7.5f, 'x');
        DrawHorizontal(0, 10, 'x');
        DrawHorizontal(-16, 40, 'x');

        _renderer.PostProcess('x', 5, 10, "nmf");
        string[] rows = Screen.Capture(_renderer.Draw);

        Assert.Matches("^ *n+ *$", rows[1]);
        Assert.Matches("^ *m+ *$", rows[3]);
        Assert.Matches("^ *f+ *$", rows[5]);
        Assert.Matches("^ *f+ *$", rows[7]);
    }
}
