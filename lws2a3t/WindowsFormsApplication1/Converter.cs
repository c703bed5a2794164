/*
 * Converts queued scene files in a blocking loop. addTask pushes a scene path and its option pair,
 * and convert polls for work and runs lws2a3s.exe on each .lws file. When that tool succeeds,
 * convert writes a default .a3t.txt beside the scene if none exists, copies it into the folder
 * named after the scene, then runs a3tcompile.exe. Both tools' standard error lines, and a
 * FINISHED or FAILED line per scene, go to the form. addTask and stop act across threads through
 * the lock and the volatile flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace WindowsFormsApplication1
{
    public class Converter
    {
        /// <summary>
        /// Volatile so that a stop() made on another thread is seen by convert without a cached
        /// read; it is checked between tasks, between stderr lines and before status messages.
        /// </summary>
        private volatile bool _is_running;
        private object _lock;
        /// <summary>
        /// _queue and _queue_options are parallel: the n-th options array belongs to the n-th path,
        /// which holds because addTask enqueues both under one lock.
        /// </summary>
        private Queue<string> _queue;
        private Queue<object[]> _queue_options;
        private Form1 _form;

        public Converter(Form1 form)
        {
            _queue = new Queue<string>();
            _queue_options = new Queue<object[]>();
            _form = form;
            _lock = new object();
            _is_running = true;
        }

        /// <summary>
        /// Only clears the flag: a running tool is killed when its next stderr line arrives, so a
        /// tool that writes nothing keeps running until it exits.
        /// </summary>
        public void stop()
        {
            _is_running = false;
        }

        /// <summary>
        /// options[0] is passed to lws2a3s and options[1] to a3tcompile, so the array needs at
        /// least two entries.
        /// </summary>
        public void addTask(string task, object[] options)
        {
            lock ( _lock ) {
                _queue.Enqueue(task);
                _queue_options.Enqueue(options);
            }
        }

        public void convert ()
        {
            while (_is_running)
            {
                string task = null;
                object[] options = null;
                lock (_lock)
                {
                    // Both queues are dequeued in the same lock so the path and its options stay
                    // paired.
                    if (_queue.Count > 0)
                        task = _queue.Dequeue();
                    if (_queue_options.Count > 0)
                        options = _queue_options.Dequeue();
                }
                // The extension compare ignores case, so .LWS passes. A path that fails any test
                // has already been dequeued, so it is dropped and the loop sleeps as if idle.
                if ( task != null && Path.GetExtension(task).ToLower() == ".lws" && File.Exists(task) )
                {
                    string fileBase = Path.GetFileNameWithoutExtension (task);
                    // For C:\scenes\walk.lws, fileBase is walk and fileBasePath is C:\scenes\walk;
                    // that path is also used as the output folder further down.
                    string fileBasePath = Path.GetDirectoryName(task) + Path.DirectorySeparatorChar + fileBase;
                    // Call lws2a3s.
                    // lws2a3s.exe "%a3soptions%" "lwsfile"
                    ProcessStartInfo p_start_info = new ProcessStartInfo();
                    p_start_info.FileName = "lws2a3s.exe";
                    p_start_info.Arguments = options[0] + " \"" + task + "\"";
                    p_start_info.CreateNoWindow = true;
                    p_start_info.UseShellExecute = false;
                    p_start_info.RedirectStandardError = true;
                    Process p = Process.Start(p_start_info);
                    string s;
                    // Stderr is read to its end before WaitForExit, so the child cannot block on a
                    // full pipe; ReadLine returns null once the process closes the stream.
                    while ((s = p.StandardError.ReadLine()) != null)
                    {
                        // After stop the child is killed and convert returns at once, with no
                        // status line.
                        if ( ! _is_running ) {
                            p.Kill();
                            return;
                        }
                        message(s + "\r\n");
                    }
                    p.WaitForExit();
                    // The exit code is read before the process handle is released.
                    bool failed = p.ExitCode != 0;
                    p.Dispose();
                    if (failed)
                    {
                        if ( ! _is_running ) return;
                        message("FAILED: " + task + "\r\n\r\n");
                    }
                    else
                    {
                        // Create the txt file if not exists.
                        string txt_name = fileBasePath + ".a3t.txt";
                        // An existing .a3t.txt is left untouched and reused as is.
                        if ( ! File.Exists (txt_name) )
                        {
                            int first_frame = 0;
                            int last_frame = 0;
                            // Opened for reading only, and shared, so a read-only scene or one
                            // open in another program can still be read.
                            using (FileStream fs = File.Open(task, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            using (StreamReader sr = new StreamReader(fs))
                            {
                                // loop counts only matched lines, so reading ends after two
                                // Preview lines or at end of file; a key that is never found
                                // leaves its frame at 0.
                                for ( int loop=0; loop<2 && (s = sr.ReadLine()) != null; )
                                {
                                    Regex reg = new Regex("^(PreviewFirstFrame|PreviewLastFrame) ([0-9]+)");
                                    Match m = reg.Match (s);
                                    // A failed match holds only group 0, so only matching lines
                                    // count.
                                    if ( m.Groups.Count == 3 ) {
                                        if (m.Groups[1].Value == "PreviewFirstFrame")
                                            first_frame = int.Parse (m.Groups[2].Value);
                                        else
                                            last_frame = int.Parse (m.Groups[2].Value);
                                        ++loop;
                                    }
                                } 
                            }
                            using (FileStream f = File.Create(txt_name))
                            using (StreamWriter w = new StreamWriter(f))
                            {
                                w.WriteLine("states");
                                w.WriteLine("\ts00");
                                // With PreviewFirstFrame 0 and PreviewLastFrame 60, this writes
                                // the tab-indented range 0 and 60 followed by ^(.*) under the
                                // single state s00.
                                w.WriteLine("\t\t" + first_frame + "\t" + last_frame + "\t^(.*)");
                                w.WriteLine("transitions");
                                w.WriteLine("\ts00");
                                w.WriteLine("start");
                                w.WriteLine("\ts00\ts00");
                            }
                        }
                        if ( ! File.Exists (txt_name) )
                        {
                            if ( ! _is_running ) return;
                            message("FAILED: " + task + "\r\n\r\n");
                        } else {
                            // Copy the txt file to work directory.
                            File.Copy (txt_name, fileBasePath + Path.DirectorySeparatorChar + fileBase + ".a3t.txt", true);
                            // Call a3tcompile.
                            // a3tcompile.exe "%a3toptions%" "output dir/a3fname.a3s" "output dir/a3fname.a3sf" "output dir/a3fname.a3sa" "output dir/a3fname.a3st" "input dir/a3fname.a3t.txt"
                            p_start_info = new ProcessStartInfo();
                            p_start_info.FileName = "a3tcompile.exe";
                            // All five paths sit in the fileBasePath folder, for example
                            // C:\scenes\walk\walk.a3s, .a3sf, .a3sa, .a3st and the copied
                            // walk.a3t.txt. Each is quoted so that spaces in paths survive.
                            p_start_info.Arguments = options[1] + " \"" +
                                fileBasePath + Path.DirectorySeparatorChar + fileBase + ".a3s" + "\" \"" +
                                fileBasePath + Path.DirectorySeparatorChar + fileBase + ".a3sf" + "\" \"" +
                                fileBasePath + Path.DirectorySeparatorChar + fileBase + ".a3sa" + "\" \"" +
                                fileBasePath + Path.DirectorySeparatorChar + fileBase + ".a3st" + "\" \"" +
                                fileBasePath + Path.DirectorySeparatorChar + fileBase + ".a3t.txt" + "\"";
                            p_start_info.CreateNoWindow = true;
                            p_start_info.UseShellExecute = false;
                            p_start_info.RedirectStandardError = true;
                            p = Process.Start(p_start_info);
                            while ((s = p.StandardError.ReadLine()) != null)
                            {
                                if ( ! _is_running ) {
                                    p.Kill();
                                    return;
                                }
                                message(s + "\r\n");
                            }
                            p.WaitForExit();
                            failed = p.ExitCode != 0;
                            p.Dispose();
                            if (failed)
                            {
                                // This line has no flag check of its own, but message drops it
                                // after stop.
                                message("FAILED: " + task + "\r\n\r\n");
                            } else {
                                if ( ! _is_running ) return;
                                message("FINISHED: " + task + "\r\n\r\n");
                            }
                        }
                    }
                } else {
                    // Idle poll: with no usable task, the queue is checked about twice a second.
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Forwards to the form only while running, so no text reaches it after stop.
        /// </summary>
        private void message(string s)
        {
            if ( _is_running )
                _form.message(s);
        }
    }
}
