/*
 * Looks up an image beside the running executable by base name, preferring a .jpg over a .png and
 * returning an empty string when neither file exists.
 */
using System.IO;
using System.Windows.Forms;

namespace niconicoSeigaGetter
{
    public class Common
    {
        public static string GetImageFilePath(string fileNameWithoutExtension)
        {
            // The trailing backslash lets the base name and extension be appended directly to the
            // executable's folder.
            string executePath = Directory.GetParent(Application.ExecutablePath).FullName + '\\';
            string targetFilePath;

            targetFilePath = executePath + fileNameWithoutExtension + ".jpg";
            if (File.Exists(targetFilePath))
            {
                return targetFilePath;
            }

            // Reached only when no .jpg exists, so a .png of the same name is used only as a
            // fallback.
            targetFilePath = executePath + fileNameWithoutExtension + ".png";
            if (File.Exists(targetFilePath))
            {
                return targetFilePath;
            }

            return "";
        }
    }
}
