// Stand-in: replaces SafeGuard.Utilities.File.FileTools from the maker's library, with only the
// member that BookmarkDetails calls.
using System.Text;

namespace SafeGuard.Utilities.File
{
    public static class FileTools
    {
        /// <summary>
        /// Drops the characters that Windows forbids in a file name, the same on every OS.
        /// </summary>
        public static string RemoveInvalidFileNameChars(string filename)
        {
            StringBuilder sb = new StringBuilder(filename.Length);
            foreach (char c in filename)
            {
                if (c >= ' ' && "\\/:*?\"<>|".IndexOf(c) < 0) sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
