using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace FTM.Shared
{
    /// <summary>
    /// Desktop shell helpers.
    /// </summary>
    public static class ShellUtils
    {
        /// <summary>
        /// Sends a file to the user's trash folder, as the freedesktop.org trash specification lays
        /// it out: the file goes to files/ and a NAME.trashinfo in info/ tells where it came from
        /// and when it was deleted.
        /// </summary>
        public static void Recycle(string path)
        {
            string fullPath = Path.GetFullPath(path);
            string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            if (string.IsNullOrEmpty(dataHome))
            {
                dataHome = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
            }
            string files = Directory.CreateDirectory(Path.Combine(dataHome, "Trash", "files")).FullName;
            string info = Directory.CreateDirectory(Path.Combine(dataHome, "Trash", "info")).FullName;

            string name = Path.GetFileName(fullPath);
            string baseName = Path.GetFileNameWithoutExtension(name);
            string extension = Path.GetExtension(name);
            for (int i = 2; File.Exists(Path.Combine(files, name)) || File.Exists(Path.Combine(info, name + ".trashinfo")); i++)
            {
                name = baseName + "." + i + extension;
            }

            string escapedPath = string.Join("/", fullPath.Split('/').Select(Uri.EscapeDataString));
            File.WriteAllText(Path.Combine(info, name + ".trashinfo"),
                "[Trash Info]\nPath=" + escapedPath + "\nDeletionDate=" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "\n");
            File.Move(fullPath, Path.Combine(files, name));
        }
    }
}
