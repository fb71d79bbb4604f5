// Stand-in: replaces SafeGuard.Utilities.StringManipulation.Parsing.DataParsing from the maker's
// library, with only the member that UserManagementForm calls.
using System.Windows.Forms;

namespace SafeGuard.Utilities.StringManipulation.Parsing
{
    public static class DataParsing
    {
        /// <summary>
        /// For a KeyPress handler: true refuses the key. Control keys pass; a character that is
        /// not a letter or a digit, or any character once the TextBox holds max_length, is refused.
        /// </summary>
        public static bool RestrictUserPassTextboxCharacters(object sender, char key, int max_length)
        {
            if (char.IsControl(key)) return false;
            if (!char.IsLetterOrDigit(key)) return true;
            TextBox box = sender as TextBox;
            return box != null && box.TextLength >= max_length;
        }
    }
}
