// Stand-in for the lws2a3s scene converter that lws2a3t runs, which cannot be had here. It reads
// the options and a LightWave scene (.lws, starting with "LWSC") and writes the folder
// <scene dir>/<scene>/ with <scene>.a3s (the objects of the scene), <scene>.a3sf (the frame
// range) and <scene>.a3sa (the animated channels), made from what it read. It reports on stderr
// and exits non-zero on a file that is not a scene. It converts no geometry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

static class Lws2a3s
{
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: lws2a3s [options] scene.lws");
            return 2;
        }
        string scene = args[args.Length - 1];
        string options = string.Join(" ", args, 0, args.Length - 1);
        string[] lines;
        try
        {
            lines = File.ReadAllLines(scene);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("lws2a3s: " + scene + ": " + e.Message);
            return 1;
        }
        if (lines.Length == 0 || lines[0].Trim() != "LWSC")
        {
            Console.Error.WriteLine("lws2a3s: " + scene + ": not a LightWave scene");
            return 1;
        }

        var objects = new List<string>();
        var frames = new Dictionary<string, string>();
        int channels = 0, keys = 0;
        foreach (string raw in lines.Skip(1))
        {
            string line = raw.Trim();
            string[] words = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "LoadObjectLayer":
                case "LoadObject":
                case "AddNullObject":
                    objects.Add(words.Length > 1 ? words[1] : "");
                    break;
                case "FirstFrame":
                case "LastFrame":
                case "FramesPerSecond":
                case "PreviewFirstFrame":
                case "PreviewLastFrame":
                    frames[words[0]] = words.Length > 1 ? words[1] : "";
                    break;
                case "Channel":
                    channels++;
                    break;
                case "Key":
                    keys++;
                    break;
            }
        }

        string name = Path.GetFileNameWithoutExtension(scene);
        string folder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(scene)), name);
        Directory.CreateDirectory(folder);
        File.WriteAllLines(Path.Combine(folder, name + ".a3s"),
            new[] { "a3s " + name, "options " + options.Trim() }.Concat(objects.Select(o => "object " + o)));
        File.WriteAllLines(Path.Combine(folder, name + ".a3sf"),
            frames.Select(f => f.Key + " " + f.Value));
        File.WriteAllLines(Path.Combine(folder, name + ".a3sa"),
            new[] { "channels " + channels, "keys " + keys });
        Console.Error.WriteLine("lws2a3s: " + scene + ": " + objects.Count + " objects, " + channels + " channels, " + keys + " keys");
        return 0;
    }
}
