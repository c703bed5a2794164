/*
 * Tests a converter form in two ways. The first is the option strings it builds from its controls.
 * The second is a Converter running on its own thread, which reports each file as FINISHED or
 * FAILED in the form's text box. Convert queues all files before starting the thread. It then
 * pumps messages until every file has a result or 30 seconds pass, and stops and joins the thread
 * before the form is disposed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

namespace Tests.lws2a3t
{
    public class Lws2a3tTests
    {
        [Fact]
        public void OptionsFollowTheFormAndTheVersionGatesTheStateSwitches()
        {
            using (var form = new Form1())
            {
                // The first string holds the general options and the second the state options,
                // which are empty by default.
                string[] options = form.getOptions();
                Assert.Equal("  --version 3 --zclip 0.5 128 --blendover --texmaxdim 8192 --compresstextures --texlinear --texpers --interpolate 0 ", options[0]);
                Assert.Equal("", options[1]);

                Forms.Find<NumericUpDown>(form, "version").Value = 5;
                Forms.Find<CheckBox>(form, "a3t_clear_z_buffer").Checked = false;
                Forms.Find<CheckBox>(form, "a3t_state_completion").Checked = true;
                Forms.Find<CheckBox>(form, "geometry_stitch").Checked = false;
                // The value 25 appears as "--interpolate 0.25", as the asserts below show.
                Forms.Find<NumericUpDown>(form, "animation_interpolation").Value = 25;
                options = form.getOptions();
                Assert.Contains(" --version 5 ", options[0]);
                Assert.Contains(" --nostitch ", options[0]);
                Assert.Contains(" --interpolate 0.25 ", options[0]);
                Assert.Equal(" --nozclear --statecompletion", options[1]);
                Assert.True(Forms.Find<CheckBox>(form, "a3t_state_completion").Enabled);

                Forms.Find<NumericUpDown>(form, "version").Value = 4;
                // Below version 5 the state completion box is disabled, and the second string
                // becomes empty even though the box is still checked.
                Assert.False(Forms.Find<CheckBox>(form, "a3t_state_completion").Enabled);
                Assert.Equal("", form.getOptions()[1]);
            }
        }

        /// <summary>
        /// Runs the converter thread on the given files as a drop does, until each has a result.
        /// </summary>
        private static string Convert(params string[] files)
        {
            // The converters are started by file name from the folder they were built into.
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(Form1).Assembly.Location);
            using (var form = new Form1())
            {
                // All tasks are queued before the converter thread starts.
                var converter = new Converter(form);
                foreach (string file in files)
                {
                    converter.addTask(file, form.getOptions());
                }
                var thread = new Thread(converter.convert);
                thread.Start();
                TextBox text = Forms.Find<TextBox>(form, "textBox1");
                var watch = Stopwatch.StartNew();
                int results = 0;
                while (watch.ElapsedMilliseconds < 30000 && results < files.Length)
                {
                    Application.DoEvents();
                    // Splitting on both markers yields one more piece than there are markers; for
                    // example, "FINISHED: a FAILED: b" gives 3 pieces and so 2 results.
                    results = text.Text.Split(new[] { "FINISHED", "FAILED" }, StringSplitOptions.None).Length - 1;
                    Thread.Sleep(50);
                }
                // stop and then Join ensure the thread has ended before the form is disposed.
                converter.stop();
                thread.Join();
                return text.Text;
            }
        }

        [Fact]
        public void ASceneGetsADefaultStateFileAndIsCompiledAndABrokenOneFails()
        {
            string root = Path.Combine(Path.GetTempPath(), "lws2a3t-test");
            if (Directory.Exists(root)) Directory.Delete(root, true);
            Directory.CreateDirectory(root);
            string scene = Path.Combine(root, "door.lws");
            // A scene whose preview frames run from 5 to 40, the range the expected default state
            // uses.
            File.WriteAllText(scene, "LWSC\n3\nPreviewFirstFrame 5\nPreviewLastFrame 40\nLoadObjectLayer 1 door.lwo\n");
            string broken = Path.Combine(root, "broken.lws");
            // A file without the scene header, which must produce a FAILED result.
            File.WriteAllText(broken, "not a scene\n");

            string messages;
            // Another program holds the scene open for reading the whole time.
            using (new FileStream(scene, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The scene stays open with read sharing during the conversion, so the conversion
                // must succeed while only reading it.
                messages = Convert(scene, broken);
            }

            Assert.Contains("FINISHED: " + scene, messages);
            Assert.Contains("FAILED: " + broken, messages);
            // The default state file is written next to the scene; line endings are normalised
            // before comparing.
            Assert.Equal("states\n\ts00\n\t\t5\t40\t^(.*)\ntransitions\n\ts00\nstart\n\ts00\ts00\n",
                File.ReadAllText(Path.Combine(root, "door.a3t.txt")).Replace("\r\n", "\n"));
            // A state file with the same name is also expected in a folder named after the scene.
            Assert.True(File.Exists(Path.Combine(root, "door", "door.a3t.txt")));
        }
    }
}
