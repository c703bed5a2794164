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
            string files = Path.Combine(root, "files");
            Directory.CreateDirectory(files);
            string theme = Path.Combine(root, "theme");
            using (var form = new AKToolForm())
            {
                AKToolDocument doc = AKToolForm.Document;
                doc.DocumentFilePath = Path.Combine(root, "p.akproj");
                doc.Screens.Add(new AKScreen { PageNum = 0 });
                doc.Screens.Add(new AKScreen { PageNum = 1 });
                doc.MetaData = new AKMeta();
                doc.Other = new AKOther();
                File.WriteAllText(Path.Combine(files, "e.vui"), "e");
                doc.Screens[0].EffectVui = new AcFilePathProperty(".vui", Path.Combine(files, "e.vui"), null);
                using (var bitmap = new Bitmap(480, 800))
                {
                    Graphics.FromImage(bitmap).Clear(Color.Blue);
                    bitmap.Save(Path.Combine(files, "lock.png"), ImageFormat.Png);
                }
                doc.Other.LockScreenImage = new AcResourceImageProperty(files, "lock.png");
                Assert.True(doc.PackageBuild(theme, true, true, null, false));
            }

            using (var control = new Control())
            {
                control.CreateControl();
                bool updated = false;
                var player = new PlayerThread(control, loaded => { }, ok => updated = true, p => { }, control, m => { }, 480, 800);
                try
                {
                    player.Mode = Player.EnumMode.LOCK;
                    player.Load(Path.Combine(theme, "meta.xml"), Path.Combine(theme, "layout.xml"), Path.Combine(theme, "resource.xml"));
                    player.Start();
                    var watch = Stopwatch.StartNew();
                    while (!updated && watch.ElapsedMilliseconds < 10000)
                    {
                        Application.DoEvents();
                    }
                    Assert.True(updated);
                    using (var screen = new Bitmap(480, 800))
                    using (Graphics g = Graphics.FromImage(screen))
                    {
                        player.Paint(g);
                        Assert.Equal(Color.Blue.ToArgb(), screen.GetPixel(240, 400).ToArgb());
                    }
                }
                finally
                {
                    player.Dispose();
                }
            }
        }
    }
}
