using System.IO;
using System.Windows.Forms;
using aktool;
using Xunit;

namespace Tests.aktool
{
    public class AKToolFormTests : ClearedProgramState
    {
        /// <summary>
        /// Answers Yes to the next message box the form shows.
        /// </summary>
        private static Timer AnswerYes()
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    foreach (Control c in f.Controls)
                    {
                        var b = c as Button;
                        if (b != null && (b.DialogResult == DialogResult.Yes || b.Text.Replace("&", "") == "Yes"))
                        {
                            timer.Stop();
                            b.PerformClick();
                            return;
                        }
                    }
                }
            };
            timer.Start();
            return timer;
        }

        private static AKToolDocument NewProject(string folder)
        {
            AKToolDocument doc = AKToolForm.Document;
            doc.DocumentFilePath = Path.Combine(folder, "p.akproj");
            for (int i = 0; i <= 2; ++i)
            {
                doc.Screens.Add(new AKScreen { PageNum = i });
            }
            doc.MetaData = new AKMeta();
            doc.App = new AKApp();
            return doc;
        }

        [Fact]
        public void ADroppedResourcePackageSetsTheMatchingItemsAsOneStep()
        {
            string root = Path.Combine(Path.GetTempPath(), "akform-respack");
            string pack = Path.Combine(root, "pack");
            Directory.CreateDirectory(pack);
            foreach (string name in new[] { "Thumbnail.png", "s2-Wallpaper.png", "s0-Effect.vui", "Alarmclock.png", "s7-Wallpaper.png" })
            {
                File.WriteAllText(Path.Combine(pack, name), "x");
            }
            using (var form = new AKToolForm())
            {
                AKToolDocument doc = NewProject(root);
                using (AnswerYes())
                {
                    form.LoadResourcePackage(pack);
                }
                Assert.Equal(Path.Combine(pack, "s2-Wallpaper.png"), doc.Screens[2].WallPaper.GetFullPath());
                Assert.Equal(Path.Combine(pack, "s0-Effect.vui"), doc.Screens[0].EffectVui.FilePath);
                Assert.Equal(Path.Combine(pack, "Thumbnail.png"), doc.MetaData.ThumbnailImage.GetFullPath());
                Assert.Equal(Path.Combine(pack, "Alarmclock.png"), doc.App.AppAlarmClockImage.GetFullPath());
                Assert.False(File.Exists(doc.Screens[1].WallPaper.GetFullPath()));

                doc.CommandProcessor.Undo();
                Assert.False(doc.CommandProcessor.CanUndo());
                Assert.False(File.Exists(doc.Screens[2].WallPaper.GetFullPath()));
                Assert.False(File.Exists(doc.MetaData.ThumbnailImage.GetFullPath()));
            }
        }

        [Fact]
        public void OutputFoldersExpandTheProjectFolderMacro()
        {
            string root = Path.Combine(Path.GetTempPath(), "akform-macro");
            using (var form = new AKToolForm())
            {
                NewProject(root);
                Assert.Equal(root + "\\output", form.OutputPackageFolderPath);
                Assert.Equal(root, form.OutputArchiveFolderPath);
                form.OutputArchiveFolderPath = "/archive/$(projectfolder)/x";
                Assert.Equal("/archive/" + root + "/x", form.OutputArchiveFolderPath);
            }
        }

        [Fact]
        public void ClosingTheMainWindowDeletesTheTempFolder()
        {
            string temp = AKToolForm.GetAppTempFolderPath("preview");
            Directory.CreateDirectory(temp);
            File.WriteAllText(Path.Combine(temp, "resource.xml"), "x");
            var form = new AKToolForm();
            form.Show();
            form.Close();
            Assert.False(Directory.Exists(AKToolForm.GetAppTempFolderPath(string.Empty)));
        }
    }
}
