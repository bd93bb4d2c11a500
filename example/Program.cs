// The start: builds the scene and plays typed lines as the player's and the Android side's input.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each command's word count is fixed by the when guards below; any other count prints this
    /// line again.
    /// </summary>
    const string usage = "click NAME | send NAME METHOD [ARG] | drag DX | wait SECONDS | state | quit";

    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // Red packet mode is chosen only by the --red-packet argument.
        GameScene.Build(args.Contains("--red-packet"));
        // One frame runs before any input, so scripts have had their first frame when the first
        // command arrives.
        PlayerLoop.Frame(PlayerLoop.frameTime);
        Console.WriteLine("> " + usage);
        string line;
        // ReadLine returns null at the end of input, which ends the loop.
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are removed, so several spaces between words still give one token
            // each.
            string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0) continue;
            switch (p[0])
            {
                case "click" when p.Length == 2: Console.WriteLine("> " + GameScene.Click(p[1])); break;
                case "send" when p.Length >= 3: Console.WriteLine("> " + GameScene.Send(p[1], p[2], p.Length > 3 ? p[3] : null)); break;
                case "drag" when p.Length == 2: GameScene.Drag(float.Parse(p[1])); break;
                case "wait" when p.Length == 2: GameScene.Wait(float.Parse(p[1])); break;
                case "state": Console.WriteLine(GameScene.State()); break;
                case "quit": return;
                default: Console.WriteLine("> " + usage); break;
            }
        }
    }
}
