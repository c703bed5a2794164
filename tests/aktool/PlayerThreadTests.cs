/*
 * Builds a theme whose lock screen image is a solid blue 480×800 bitmap. It plays that theme on a
 * PlayerThread in lock mode, waits for the update callback, and checks that the centre of the
 * painted frame is blue. Mode is set before Load and Start.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using aktool;
using Calrato.Japan.Windows.AcControls.CustomControls;
using WelteVik;
using Xunit;

namespace Tests.aktool
{
    public class PlayerThreadTests : ClearedProgramState
    {
        [Fact]
        public void TheThreadPlaysABuiltThemeInTheModeItIsGiven()
        {
            string root = Path.Combine(Path.GetTempPath(), "akthread");
            if (Directory.Exists(root)) Directory.Delete(root, true);
            string theme = Path.Combine(root, "output");
            using (new AKToolForm())
            {
                AKToolDocument doc = AKPackageBuildTests.Project(root);
                // The image size matches the 480×800 size the player thread is given below.
                using (var bitmap = new Bitmap(480, 800))
                {
                    Graphics.FromImage(bitmap).Clear(Color.Blue);
                    bitmap.Save(Path.Combine(root, "files", "lock.png"), ImageFormat.Png);
                }
                doc.Other.LockScreenImage = new AcResourceImageProperty(Path.Combine(root, "files"), "lock.png");
                Assert.True(doc.PackageBuild(theme, true, true, null, false));
            }

            using (var control = new Control())
            {
                // The control gets its window handle before the player thread is created and
                // started.
                control.CreateControl();
                bool updated = false;
                // Only the second callback is observed; it sets the flag the wait loop below
                // checks.
                var player = new PlayerThread(control, loaded => { }, ok => updated = true, p => { }, control, m => { }, 480, 800);
                try
                {
                    player.Mode = Player.EnumMode.LOCK;
                    player.Load(Path.Combine(theme, "meta.xml"), Path.Combine(theme, "layout.xml"), Path.Combine(theme, "resource.xml"));
                    player.Start();
                    var watch = Stopwatch.StartNew();
                    // Messages on this thread are pumped for up to 10 seconds while the test waits
                    // for the first update.
                    while (!updated && watch.ElapsedMilliseconds < 10000)
                    {
                        Application.DoEvents();
                    }
                    Assert.True(updated);
                    using (var screen = new Bitmap(480, 800))
                    using (Graphics g = Graphics.FromImage(screen))
                    {
                        player.Paint(g);
                        // Pixel (240, 400) is the centre of the 480×800 frame, so blue there means
                        // the lock image was drawn.
                        Assert.Equal(Color.Blue.ToArgb(), screen.GetPixel(240, 400).ToArgb());
                    }
                }
                finally
                {
                    // The player is disposed even when an assertion fails.
                    player.Dispose();
                }
            }
        }
    }
}
