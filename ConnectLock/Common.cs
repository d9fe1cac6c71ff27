using System;
using System.IO;
using System.Text;

namespace ConnectLock
{
    /// <summary>
    /// Helpers shared by the settings code: the program's folder and the Base64 text of app.ini.
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Folder of the running program, without a trailing separator.
        /// </summary>
        public static string GetStartPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        public static string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        public static string Base64Decode(string base64Text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64Text));
        }
    }
}
