// The start: reads a touch script and plays it on the scene, one command a line.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- SCRIPT");
                return 2;
            }
            int width = 1280, height = 720;
            int? seed = null;
            Player player = null;
            foreach (var rawLine in File.ReadAllLines(args[0]))
            {
                var line = rawLine.Split('#')[0].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                var words = line.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
                if (player == null && (words[0] == "screen" || words[0] == "seed"))
                {
                    if (words[0] == "screen")
                    {
                        var size = words[1].Split('x');
                        width = int.Parse(size[0]);
                        height = int.Parse(size[1]);
                    }
                    else
                    {
                        seed = int.Parse(words[1]);
                    }
                    continue;
                }
                if (player == null)
                {
                    Console.WriteLine("> start " + width + "x" + height);
                    player = Player.Start(width, height, Path.Combine(Environment.CurrentDirectory, "save"), seed);
                }
                Console.WriteLine("> " + line);
                Run(player, words);
                if (player.Quit)
                {
                    break;
                }
            }
            return 0;
        }

        private static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        private static void Run(Player player, string[] words)
        {
            switch (words[0])
            {
                case "frames":
                    player.Frames(int.Parse(words[1]));
                    break;
                case "wait":
                    player.Wait(Number(words[1]));
                    break;
                case "down":
                    player.Down(int.Parse(words[1]), Number(words[2]), Number(words[3]));
                    break;
                case "move":
                    player.Move(int.Parse(words[1]), Number(words[2]), Number(words[3]));
                    break;
                case "up":
                    player.Up(int.Parse(words[1]));
                    break;
                case "back":
                    player.Back();
                    break;
                case "show":
                    Console.Write(player.Show());
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
    }
}
