/*
 * Checks helpers that convert paths between project-relative and absolute forms, and one that
 * writes a prefix of a byte buffer.
 */
using System.IO;
using aktool;
using Xunit;

namespace Tests.aktool
{
    public class AKUtilsTests
    {
        /// <summary>
        /// The path tests only compare strings, so this folder is created only for the buffer test.
        /// </summary>
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "akutils");

        [Fact]
        public void RelativePathsResolveAgainstTheProjectFolderWithEitherSeparator()
        {
            // A trailing backslash on the project folder and a "./" prefix on the file both
            // resolve to the same place.
            string project = Root + "\\";
            Assert.Equal(Path.Combine(Root, "s1-Wallpaper.png"), AKUtils.ToAbsolutePath(project, "./s1-Wallpaper.png"));
            Assert.Equal(Path.Combine(Root, "img", "a.png"), AKUtils.ToAbsolutePath(Root, "img\\a.png"));
            // ".." climbs from the akutils folder back up to the temp folder.
            Assert.Equal(Path.Combine(Path.GetTempPath(), "b.png"), AKUtils.ToAbsolutePath(Root, "..\\b.png"));
            string rooted = Path.Combine(Path.GetTempPath(), "other", "c.png");
            // An already rooted path comes back unchanged.
            Assert.Equal(rooted, AKUtils.ToAbsolutePath(Root, rooted));
        }

        [Fact]
        public void RelativePathIsTheInverseOfAbsolutePath()
        {
            string full = Path.Combine(Root, "img", "a b.png");
            string relative = AKUtils.ToRelativePath(Root + "\\", full);
            // The result uses the platform separator and keeps the space in the file name.
            Assert.Equal(Path.Combine("img", "a b.png"), relative);
            Assert.Equal(full, AKUtils.ToAbsolutePath(Root, relative));
            // A file outside the project folder gets a ".." prefix.
            Assert.Equal(Path.Combine("..", "x.png"), AKUtils.ToRelativePath(Root, Path.Combine(Path.GetTempPath(), "x.png")));
        }

        [Fact]
        public void SaveBufferWritesOnlyTheGivenLength()
        {
            Directory.CreateDirectory(Root);
            string path = Path.Combine(Root, "buffer.bin");
            // Length 3 with four bytes given writes only 1, 2 and 3.
            AKUtils.SaveBuffer(path, new byte[] { 1, 2, 3, 4 }, 3);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
        }
    }
}
