using System;
using System.IO;
using System.Text.RegularExpressions;

// the tests share Console output and Input.Key
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Screen
{
    // the rows that draw writes to the console from row 1 on, colour codes left out
    public static string[] Capture(Action draw)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            draw();
        }
        finally
        {
            // Restores the real console even when draw throws.
            Console.SetOut(console);
        }

        string text = Regex.Replace(output.ToString(), @"\x1b\[[\d;]*m", "");
        // Splits on cursor moves; [1..] drops the text before the first, leaving one entry per
        // row.
        return Regex.Split(text, @"\x1b\[\d+;1H")[1..];
    }
}
