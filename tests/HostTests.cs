/*
 * Runs the console host over a typed script. Console input is swapped for a reader holding one
 * command per line and output is captured, so Program.Main must return once the input runs out or
 * the test never ends. The printed lines are then matched whole against status lines, error
 * messages, the cash line and the level banner.
 */
using System;
using System.IO;
using Xunit;

public class HostTests {
    [Fact]
    public void TheHostPlaysTheLevelFromTypedCommands () {
        Game.Reset();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetIn(new StringReader("run 200\nstatus\nfire\nrun 300\nstatus\njump\nshoot Nobody\nshoot Walker\nshoot Shooter head\nrun 60\nstatus\nnext\nrun 2\nstatus\n"));
        Console.SetOut(output);
        try {
            Program.Main();
        } finally {
            // Console.Out is put back even if Main throws, so later output is not lost into the
            // StringWriter.
            Console.SetOut(console);
        }
        string[] lines = output.ToString().Split('\n');

        Assert.Contains("Walker at (-6.0, 0.0, 52.0), State WALKING, hp 100", lines);
        Assert.Contains("Civilian at (-26.4, 0.0, 52.0), State RUNNING, hp 100", lines);
        Assert.Contains("Shooter at (12.0, 0.0, 55.9), State AIMING, hp 100", lines);
        Assert.Contains("Unknown command: jump", lines);
        Assert.Contains("No one named Nobody in the level", lines);
        Assert.Contains("Cash : 500", lines);
        Assert.Contains("Level 1, scene Level1", lines);
        // Output ends in a newline, so Split leaves an empty last element and the final status
        // line sits at Length - 2.
        Assert.Equal("Level 2, scene Level1", lines[lines.Length - 2]);
    }
}
