/*
 * Builds a preview theme from the package build tests' project, then loads it into a Player that
 * is updated, painted and tapped. Preview deletes its folder first so output from an earlier run
 * cannot count. Load passes the theme's meta, layout and resource XML together with a page
 * maximum.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using aktool;
using WelteVik;
using Xunit;

namespace Tests.aktool
{
    public class PlayerTests : ClearedProgramState
    {
        /// <summary>
        /// The preview build of the package build test's project with screens up to the count.
        /// </summary>
        private static string Preview(string name, int screens)
        {
            string root = Path.Combine(Path.GetTempPath(), name);
            if (Directory.Exists(root)) Directory.Delete(root, true);
            string theme = Path.Combine(root, "output");
            using (new AKToolForm())
            {
                AKToolDocument doc = AKPackageBuildTests.Project(root);
                // Adds screens with page numbers from 2 up to and including the count; a count of
                // 1 adds none.
                for (int i = 2; i <= screens; ++i)
                {
                    doc.Screens.Add(new AKScreen { PageNum = i });
                }
                // The test fails here if the build reports failure.
                Assert.True(doc.PackageBuild(theme, true, true, null, false));
            }
            return theme;
        }

        private static bool Load(Player player, string theme, int pageMax)
        {
            return player.Load(Path.Combine(theme, "meta.xml"), Path.Combine(theme, "layout.xml"), Path.Combine(theme, "resource.xml"), pageMax);
        }

        [Fact]
        public void AnEvenPageCountPlaysWithTheIndicatorAndTheOpenDrawer()
        {
            string theme = Preview("akplayer4", 4);
            var player = new Player();
            // A page maximum of 0 is passed for this theme.
            Assert.True(Load(player, theme, 0));
            Assert.Equal(4, player.GetPageCount());
            using (var screen = new Bitmap(player.Width, player.Height))
            using (Graphics g = Graphics.FromImage(screen))
            {
                player.Update();
                player.Paint(g);
                // A tap on the drawer handle at the bottom opens the drawer, whose icons all fit.
                player.LButtonDown(player.Width / 2, player.Height - 5);
                player.LButtonUp(player.Width / 2, player.Height - 5);
                // The player is stepped 100 times after the tap before the second paint; the test
                // only requires that none of this throws.
                for (int i = 0; i < 100; ++i)
                {
                    player.Update();
                }
                player.Paint(g);
            }
        }

        [Fact]
        public void AThemeWithoutScreensLoadsWithAPageMaximum()
        {
            string theme = Preview("akplayer0", 1);
            string resource = Path.Combine(theme, "resource.xml");
            XDocument xml = XDocument.Load(resource);
            // Removes every screen element under home, so the loaded theme has no screens at all.
            xml.Root.Element("home").Elements("screen").Remove();
            xml.Save(resource);
            // Loading still succeeds when a page maximum of 3 is passed.
            Assert.True(Load(new Player(), theme, 3));
        }
    }
}
