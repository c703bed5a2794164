using System;
using System.IO;

namespace aktool
{
    /// <summary>
    /// Path and file helpers shared by the project and package writers and readers.
    /// </summary>
    public static class AKUtils
    {
        /// <summary>
        /// Resolves path against baseDirectory; a rooted path stays as it is. "." and ".." parts
        /// are resolved, and either separator is accepted.
        /// </summary>
        public static string ToAbsolutePath(string baseDirectory, string path)
        {
            if (String.IsNullOrEmpty(path)) return path;
            return Path.GetFullPath(Path.Combine(toLocalSeparator(baseDirectory), toLocalSeparator(path)));
        }

        /// <summary>
        /// The path of fullPath seen from baseDirectory, e.g. "img\a.png" for C:\proj\img\a.png
        /// from C:\proj. A path on another root stays absolute.
        /// </summary>
        public static string ToRelativePath(string baseDirectory, string fullPath)
        {
            if (String.IsNullOrEmpty(fullPath)) return fullPath;
            string baseDir = Path.GetFullPath(toLocalSeparator(baseDirectory));
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            Uri relative = new Uri(baseDir).MakeRelativeUri(new Uri(Path.GetFullPath(toLocalSeparator(fullPath))));
            if (relative.IsAbsoluteUri)
            {
                return relative.LocalPath;
            }
            return Uri.UnescapeDataString(relative.ToString()).Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Writes the first length bytes of buffer to path, replacing the file.
        /// </summary>
        public static void SaveBuffer(string path, byte[] buffer, int length)
        {
            using (FileStream stream = File.Create(path))
            {
                stream.Write(buffer, 0, length);
            }
        }

        private static string toLocalSeparator(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
