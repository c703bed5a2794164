/*
 * Builds a small project in temporary folders and checks what AKToolDocument.PackageBuild writes:
 * meta.zip and its resource list, the theme.akw.zip archive, the copied effect file, the
 * theme.aktf bundle, and the power-of-two wallpaper sizes chosen by
 * AKToolForm.WallpaperCorrectType. Each test constructs an AKToolForm before Project fills
 * AKToolForm.Document, and reads its output folders from that form. One test plays a preview build
 * through WelteVik.Player. Another runs the program as a separate mono process with /so and
 * inspects the output folder beside the saved project.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using aktool;
using Calrato.Japan.Windows.AcControls.CustomControls;
using Ionic.Zip;
using Xunit;

namespace Tests.aktool
{
    public class AKPackageBuildTests : ClearedProgramState
    {
        /// <summary>
        /// Writes a blank PNG of the given size, creating the folder first, and returns the full
        /// path. Callers pass only the file name on to resource properties.
        /// </summary>
        internal static string Image(string folder, string name, int width, int height)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            using (var bitmap = new Bitmap(width, height))
            {
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        /// <summary>
        /// A saved project "theme" with an effect, a 300x500 wallpaper, a shortcut icon and a
        /// thumbnail, as the new-project dialog and the grid make it.
        /// </summary>
        internal static AKToolDocument Project(string root)
        {
            // Source images and the effect sit in root/files while the project file is
            // root/theme/theme.akproj, so resources are referenced from outside the project
            // folder.
            string files = Path.Combine(root, "files");
            // Fills the static AKToolForm.Document, not a new document. Every caller constructs an
            // AKToolForm before calling this.
            AKToolDocument doc = AKToolForm.Document;
            doc.DocumentFilePath = Path.Combine(root, "theme", "theme.akproj");
            Directory.CreateDirectory(Path.GetDirectoryName(doc.DocumentFilePath));
            // Two screens, pages 0 and 1. Page 1 is the default and gets the wallpaper; page 0
            // gets the effect.
            for (int i = 0; i <= 1; ++i)
            {
                doc.Screens.Add(new AKScreen { PageNum = i });
            }
            doc.DefaultScreen = doc.Screens[1];
            doc.MetaData = new AKMeta();
            doc.Setting = new AKSetting();
            doc.Permission = new AKPermission();
            doc.App = new AKApp();
            doc.Shortcut = new AKShortcut();
            doc.Menu = new AKMenu();
            doc.Other = new AKOther();
            Directory.CreateDirectory(files);
            // The effect file is six bytes of text, and its length is what the first test compares
            // with the size recorded for it.
            File.WriteAllText(Path.Combine(files, "start.vui"), "effect");
            doc.Screens[0].EffectVui = new AcFilePathProperty(".vui", Path.Combine(files, "start.vui"), null);
            doc.Screens[1].WallPaper = new AcResourceImageProperty(files, Path.GetFileName(Image(files, "wall.png", 300, 500)));
            doc.Shortcut.PushBackShortcutIconImage(Image(files, "icon.png", 72, 72));
            doc.MetaData.ThumbnailImage = new AcResourceImageProperty(files, Path.GetFileName(Image(files, "thumb.png", 64, 64)));
            return doc;
        }

        [Fact]
        public void BuildWritesMetaZipTheTypeZipsWithTheNamedFilesAndTheBundle()
        {
            // The fixed temp folder is deleted first so files from an earlier run cannot satisfy
            // the assertions.
            string root = Path.Combine(Path.GetTempPath(), "akbuild");
            if (Directory.Exists(root)) Directory.Delete(root, true);
            using (var form = new AKToolForm())
            {
                AKToolDocument doc = Project(root);
                form.WallpaperCorrectType = AKToolForm.IMAGE_CORRECT_TYPE.economy;
                string output = form.OutputPackageFolderPath;
                Assert.True(doc.PackageBuild(output, false, false, null, true));

                using (ZipFile meta = ZipFile.Read(Path.Combine(output, "meta.zip")))
                {
                    // Names are normalised to forward slashes and sorted, so the comparison holds
                    // whatever separator and entry order the zip has.
                    Assert.Equal(new[] { "meta/layout.xml", "meta/meta.xml", "meta/resource.xml", "meta/thumbnail.png" },
                        meta.EntryFileNames.Select(n => n.Replace('\\', '/')).OrderBy(n => n).ToArray());
                    var resource = XDocument.Load(meta["meta/resource.xml"].OpenReader());
                    // Only elements with a package attribute describe a stored resource. Three are
                    // expected, the effect among them.
                    var items = resource.Descendants().Where(e => e.Attribute("package") != null).ToList();
                    Assert.Equal(3, items.Count);
                    foreach (XElement item in items)
                    {
                        string package = item.Attribute("package").Value;
                        if ((string)item.Attribute("name") == "effect")
                        {
                            // The effect VUI is not archived: it is copied beside the zips.
                            Assert.Equal(long.Parse(item.Attribute("size").Value), new FileInfo(Path.Combine(output, item.Attribute("file").Value)).Length);
                            continue;
                        }
                        Assert.Equal("theme.akw.zip", package);
                        using (ZipFile zip = ZipFile.Read(Path.Combine(output, package)))
                        {
                            // Entries sit under a theme.akw/ folder inside the zip, and the
                            // recorded size must equal the entry's uncompressed length.
                            ZipEntry entry = zip["theme.akw/" + item.Attribute("file").Value];
                            Assert.NotNull(entry);
                            Assert.Equal(long.Parse(item.Attribute("size").Value), entry.UncompressedSize);
                        }
                    }
                    // The wallpaper is corrected to powers of two below: 300x500 gives 256x256.
                    XElement wallpaper = items.Single(e => (string)e.Attribute("name") == "wallpaper");
                    using (ZipFile zip = ZipFile.Read(Path.Combine(output, "theme.akw.zip")))
                    using (var stream = new MemoryStream())
                    {
                        zip["theme.akw/" + wallpaper.Attribute("file").Value].Extract(stream);
                        using (var image = new Bitmap(stream))
                        {
                            Assert.Equal(new Size(256, 256), image.Size);
                        }
                    }
                }
                // The bundle is read from OutputArchiveFolderPath, a different folder from the
                // package output. It holds meta.zip, theme.akw.zip and screen_item.vui under a
                // theme folder.
                using (ZipFile bundle = ZipFile.Read(Path.Combine(form.OutputArchiveFolderPath, "theme.aktf")))
                {
                    Assert.Equal(new[] { "theme/meta.zip", "theme/screen_item.vui", "theme/theme.akw.zip" },
                        bundle.EntryFileNames.Select(n => n.Replace('\\', '/')).OrderBy(n => n).ToArray());
                }
            }
        }

        [Fact]
        public void AScaledJpegWallpaperIsArchivedAsJpegWithItsRecordedSize()
        {
            string root = Path.Combine(Path.GetTempPath(), "akjpeg");
            if (Directory.Exists(root)) Directory.Delete(root, true);
            string files = Path.Combine(root, "files");
            using (var form = new AKToolForm())
            {
                AKToolDocument doc = Project(root);
                using (var bitmap = new Bitmap(300, 500))
                {
                    bitmap.Save(Path.Combine(files, "wall.jpg"), ImageFormat.Jpeg);
                }
                // The wallpaper is replaced by a JPEG of the same 300x500 size.
                doc.Screens[1].WallPaper = new AcResourceImageProperty(files, "wall.jpg");
                string output = form.OutputPackageFolderPath;
                // With these arguments resource.xml is left loose in the output folder, not inside
                // meta.zip as in the test above, so it is loaded from disk.
                Assert.True(doc.PackageBuild(output, true, false, null, false));

                XElement wallpaper = XDocument.Load(Path.Combine(output, "resource.xml")).Descendants().Single(e => (string)e.Attribute("name") == "wallpaper");
                using (ZipFile zip = ZipFile.Read(Path.Combine(output, "theme.akw.zip")))
                using (var stream = new MemoryStream())
                {
                    zip["theme.akw/" + wallpaper.Attribute("file").Value].Extract(stream);
                    // The recorded size must match the bytes actually stored, and the stored image
                    // must still be a JPEG.
                    Assert.Equal(long.Parse(wallpaper.Attribute("size").Value), stream.Length);
                    using (var image = System.Drawing.Image.FromStream(stream))
                    {
                        Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                    }
                }
            }
        }

        [Fact]
        public void PreviewBuildPlaysTheDefaultPageAndTheLockScreen()
        {
            string root = Path.Combine(Path.GetTempPath(), "akpreview");
            if (Directory.Exists(root)) Directory.Delete(root, true);
            string files = Path.Combine(root, "files");
            using (var form = new AKToolForm())
            {
                AKToolDocument doc = Project(root);
                // One 480x800 bitmap is filled and saved twice, giving a red image and a blue
                // image of the same size.
                using (var bitmap = new Bitmap(480, 800))
                {
                    Graphics.FromImage(bitmap).Clear(Color.Red);
                    bitmap.Save(Path.Combine(files, "red.png"), ImageFormat.Png);
                    Graphics.FromImage(bitmap).Clear(Color.Blue);
                    bitmap.Save(Path.Combine(files, "blue.png"), ImageFormat.Png);
                }
                doc.Screens[1].WallPaper = new AcResourceImageProperty(files, "red.png");
                doc.Other.LockScreenImage = new AcResourceImageProperty(files, "blue.png");
                string path = AKToolForm.GetAppTempFolderPath("preview");
                Assert.True(doc.PackageBuild(path, true, true, null, false));

                var player = new WelteVik.Player();
                // The player loads the three loose XML files. A page count of 1 means only one of
                // the two screens is played.
                Assert.True(player.Load(Path.Combine(path, "meta.xml"), Path.Combine(path, "layout.xml"), Path.Combine(path, "resource.xml"), 0));
                Assert.Equal(1, player.GetPageCount());
                using (var screen = new Bitmap(player.Width, player.Height))
                using (Graphics g = Graphics.FromImage(screen))
                {
                    player.Update();
                    player.Paint(g);
                    // A red pixel shows the default page's wallpaper is painted. After the switch
                    // to LOCK mode, the same pixel must come from the blue lock screen image.
                    Assert.Equal(Color.Red.ToArgb(), screen.GetPixel(240, 500).ToArgb());
                    player.Mode = WelteVik.Player.EnumMode.LOCK;
                    player.Update();
                    player.Paint(g);
                    Assert.Equal(Color.Blue.ToArgb(), screen.GetPixel(240, 500).ToArgb());
                }
            }
        }

        [Fact]
        public void WallpaperCorrectionRoundsEachSideToAPowerOfTwo()
        {
            string files = Path.Combine(Path.GetTempPath(), "akcorrect");
            string wall = Image(files, "wall.png", 300, 500);
            string exact = Image(files, "exact.png", 256, 512);
            string half = Image(files, "half.png", 512, 700);
            using (var form = new AKToolForm())
            {
                form.WallpaperCorrectType = AKToolForm.IMAGE_CORRECT_TYPE.quality;
                // For these sizes, quality takes the next power of two up on each side: 300 goes
                // to 512 and 500 goes to 512.
                Assert.Equal(new Size(512, 512), new AKFileInfo(AKFileInfo.FileType.Wallpaper, wall, "w.png", true).TempImage.Size);
                // A side that is a power of two already keeps its size; the other is rounded.
                Assert.Equal(new Size(512, 1024), new AKFileInfo(AKFileInfo.FileType.Wallpaper, half, "h.png", true).TempImage.Size);
                // economy takes the power of two below on each side: 300 goes to 256 and 500 goes
                // to 256.
                form.WallpaperCorrectType = AKToolForm.IMAGE_CORRECT_TYPE.economy;
                Assert.Equal(new Size(256, 256), new AKFileInfo(AKFileInfo.FileType.Wallpaper, wall, "w.png", true).TempImage.Size);
                // best takes the nearer power of two. 300 is 44 above 256 and 212 below 512, so it
                // becomes 256. 500 is 12 below 512, so it becomes 512.
                form.WallpaperCorrectType = AKToolForm.IMAGE_CORRECT_TYPE.best;
                Assert.Equal(new Size(256, 512), new AKFileInfo(AKFileInfo.FileType.Wallpaper, wall, "w.png", true).TempImage.Size);
                // Sides that are powers of two already, or no correction asked for, keep the file.
                Assert.Null(new AKFileInfo(AKFileInfo.FileType.Wallpaper, exact, "e.png", true).TempImage);
                Assert.Null(new AKFileInfo(AKFileInfo.FileType.Wallpaper, wall, "w.png", false).TempImage);
            }
        }

        [Fact]
        public void SilentBuildWritesIntoTheProjectOutputFolderAndExits()
        {
            string root = Path.Combine(Path.GetTempPath(), "aksilent");
            if (Directory.Exists(root)) Directory.Delete(root, true);
            string project;
            // The form is disposed before the child process starts; only the saved project file
            // passes to it.
            using (new AKToolForm())
            {
                AKToolDocument doc = Project(root);
                // A distinct content id lets the test find this project's value in the meta.xml
                // written by the other process.
                doc.MetaData.ContentId = new AKMeta.AcSimpleStringProperty("42");
                // The project must be on disk because the child process reads it from the path on
                // its command line.
                using (var file = File.Create(doc.DocumentFilePath))
                {
                    Assert.True(doc.SaveTo(file));
                }
                project = doc.DocumentFilePath;
            }
            // Runs the program assembly under mono with the quoted project path and the /so
            // switch. UseShellExecute false starts mono directly, without the shell.
            var start = new ProcessStartInfo("mono", "\"" + typeof(AKToolForm).Assembly.Location + "\" \"" + project + "\" /so");
            start.UseShellExecute = false;
            using (Process process = Process.Start(start))
            {
                // WaitForExit returns false after 60 seconds, so a build that hangs fails the test
                // instead of blocking it.
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(0, process.ExitCode);
            }
            string output = Path.Combine(Path.GetDirectoryName(project), "output");
            Assert.True(File.Exists(Path.Combine(output, "theme.akw.zip")));
            using (ZipFile meta = ZipFile.Read(Path.Combine(output, "meta.zip")))
            {
                // The content_id element in the archived meta.xml must carry the id 42 saved in
                // the project.
                XElement contentId = XDocument.Load(meta["meta/meta.xml"].OpenReader()).Descendants("content_id").Single();
                Assert.Equal("42", contentId.Attribute("id").Value);
            }
        }
    }
}
