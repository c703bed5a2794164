// Stand-in for the a3tcompile state compiler that lws2a3t runs, which cannot be had here.
// Arguments: [options] out.a3s out.a3sf out.a3sa out.a3st in.a3t.txt. It checks that the three
// scene files lws2a3s wrote are there, reads the .a3sf frame ranges and the state file (sections
// states, transitions and start, as lws2a3t writes it), checks that every state named in
// transitions and start is defined, and writes the compiled state table to the .a3st path. It reports on stderr and exits non-zero on an input it
// cannot read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

static class A3tCompile
{
    static int Fail(string message)
    {
        Console.Error.WriteLine("a3tcompile: " + message);
        return 1;
    }

    static int Main(string[] args)
    {
        if (args.Length < 5)
        {
            return Fail("usage: a3tcompile [options] scene.a3s scene.a3sf scene.a3sa scene.a3st scene.a3t.txt");
        }
        int n = args.Length;
        string options = string.Join(" ", args, 0, n - 5).Trim();
        string a3s = args[n - 5], a3sf = args[n - 4], a3sa = args[n - 3], a3st = args[n - 2], a3t = args[n - 1];
        foreach (string input in new[] { a3s, a3sf, a3sa, a3t })
        {
            if (!File.Exists(input)) return Fail(input + ": not found");
        }

        // states: name, then frame ranges "first last pattern"; transitions: names; start: pairs.
        var states = new Dictionary<string, List<string>>();
        var transitions = new List<string>();
        var starts = new List<string[]>();
        string section = null, current = null;
        int lineNumber = 0;
        foreach (string raw in File.ReadAllLines(a3t))
        {
            lineNumber++;
            if (raw.Trim().Length == 0) continue;
            int depth = raw.Length - raw.TrimStart('\t').Length;
            string[] words = raw.Trim().Split('\t');
            if (depth == 0)
            {
                section = words[0];
                if (section != "states" && section != "transitions" && section != "start")
                    return Fail(a3t + ":" + lineNumber + ": unknown section " + section);
            }
            else if (section == "states" && depth == 1)
            {
                current = words[0];
                states[current] = new List<string>();
            }
            else if (section == "states" && depth == 2 && current != null && words.Length == 3)
            {
                int first, last;
                if (!int.TryParse(words[0], out first) || !int.TryParse(words[1], out last) || first > last)
                    return Fail(a3t + ":" + lineNumber + ": bad frame range");
                states[current].Add(first + " " + last + " " + words[2]);
            }
            else if (section == "transitions" && depth == 1)
            {
                transitions.Add(words[0]);
            }
            else if (section == "start" && depth == 1 && words.Length == 2)
            {
                starts.Add(words);
            }
            else
            {
                return Fail(a3t + ":" + lineNumber + ": cannot read");
            }
        }
        if (states.Count == 0 || starts.Count == 0) return Fail(a3t + ": no states or no start");
        foreach (string name in transitions.Concat(starts.SelectMany(s => s)))
        {
            if (!states.ContainsKey(name)) return Fail(a3t + ": undefined state " + name);
        }

        var output = new List<string> { "a3st " + Path.GetFileNameWithoutExtension(a3s), "options " + options };
        output.AddRange(File.ReadAllLines(a3sf).Select(l => "frames " + l));
        foreach (var state in states)
        {
            output.AddRange(state.Value.Select(range => "state " + state.Key + " " + range));
        }
        output.AddRange(transitions.Select(t => "transition " + t));
        output.AddRange(starts.Select(s => "start " + s[0] + " " + s[1]));
        File.WriteAllLines(a3st, output);
        Console.Error.WriteLine("a3tcompile: " + a3st + ": " + states.Count + " states");
        return 0;
    }
}
