/*
 * Rasterises 3D line segments into a text frame held as three parallel arrays of width × height
 * cells: a char, a view-space depth and a 256-colour index. A frame is built in order:
 * ClearBuffer, then DrawLine3D calls that depth-test each plotted cell, then PostProcess to
 * replace one char with a depth shade, then Draw, which emits the whole frame as ANSI escape text.
 * Resize reallocates the arrays, rebuilds the projection and clears.
 */
using System;
using System.Text;
using ConsoleAdventure.Geometry;

namespace ConsoleAdventure.Render;

public class Renderer
{
    const float Near = 0.1f;
    const float Far = 1000f;
    const float FieldOfView = 90f;

    int _width;
    int _height;
    char[] _chars;
    float[] _depths;
    byte[] _colours;
    Matrix4x4 _projection;

    public Renderer(int width, int height)
    {
        Resize(width, height);
    }

    public void Resize(int width, int height)
    {
        _width = width;
        _height = height;
        _chars = new char[width * height];
        _depths = new float[width * height];
        _colours = new byte[width * height];

        // terminal cells are about twice as tall as wide
        _projection = Matrix4x4.Projection(FieldOfView, 2f * height / width, Near, Far);
        ClearBuffer();
    }

    public void ClearBuffer()
    {
        Array.Fill(_chars, ' ');
        Array.Fill(_depths, float.MaxValue);
    }

    // a and b in view space: camera at the origin looking down +Z
    public void DrawLine3D(Vector3 a, Vector3 b, char c, byte colour)
    {
        // If either end is at or before the near plane, the whole segment is dropped; nothing is
        // clipped, so a line that is partly behind the camera vanishes.
        if (a.Z <= Near || b.Z <= Near) return;

        Vector4 pa = _projection * a;
        Vector4 pb = _projection * b;

        // x/W and y/W run from -1 to 1 and map to 0..width and 0..height, with y flipped so that
        // up is a smaller row. On a 21 × 11 buffer the view axis lands at 10.5, 5.5, which floors
        // to column 10, row 5.
        float x0 = (pa.X / pa.W + 1f) * 0.5f * _width;
        float y0 = (1f - pa.Y / pa.W) * 0.5f * _height;
        float x1 = (pb.X / pb.W + 1f) * 0.5f * _width;
        float y1 = (1f - pb.Y / pb.W) * 0.5f * _height;

        // The step count is the longer screen span, at least one, so consecutive plotted cells are
        // never more than one cell apart.
        int steps = Math.Max(1, (int)MathF.Ceiling(MathF.Max(MathF.Abs(x1 - x0), MathF.Abs(y1 - y0))));
        for (int i = 0; i <= steps; i++)
        {
            float t = (float)i / steps;
            int x = (int)MathF.Floor(x0 + (x1 - x0) * t);
            int y = (int)MathF.Floor(y0 + (y1 - y0) * t);
            if (x < 0 || x >= _width || y < 0 || y >= _height) continue;

            int cell = y * _width + x;
            float depth = a.Z + (b.Z - a.Z) * t;
            // Only a strictly nearer depth wins, so on a tie the earlier char stays.
            if (depth >= _depths[cell]) continue;

            _chars[cell] = c;
            _depths[cell] = depth;
            _colours[cell] = colour;
        }
    }

    // shades every cell holding c by its depth: the palette's first char at near, its last at far
    public void PostProcess(char c, float near, float far, string palette)
    {
        for (int cell = 0; cell < _chars.Length; cell++)
        {
            if (_chars[cell] != c) continue;

            // With near 5, far 10 and "nmf", depth 7.5 gives t 0.5 and index 1, which is 'm'; any
            // depth beyond far clamps to the last char.
            float t = Math.Clamp((_depths[cell] - near) / (far - near), 0f, 1f);
            _chars[cell] = palette[(int)(t * (palette.Length - 1))];
        }
    }

    // writes the buffer from row 1 on; row 0 holds the FPS line
    public void Draw()
    {
        var output = new StringBuilder();
        // -1 matches no colour byte, so the first drawn cell always emits its code. After that, a
        // code is written only when the colour changes, even across rows, and blank cells never
        // change it.
        int colour = -1;

        for (int y = 0; y < _height; y++)
        {
            // ANSI cursor positions are 1-based, so buffer row y goes to terminal row y + 2.
            output.Append($"\x1b[{y + 2};1H");
            for (int x = 0; x < _width; x++)
            {
                int cell = y * _width + x;
                if (_chars[cell] != ' ' && _colours[cell] != colour)
                {
                    colour = _colours[cell];
                    output.Append($"\x1b[38;5;{colour}m");
                }
                output.Append(_chars[cell]);
            }
        }

        output.Append("\x1b[0m");
        Console.Write(output.ToString());
    }
}
