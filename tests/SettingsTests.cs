/*
 * Checks that DataManager settings survive a save and reload through Properties.Settings, and that
 * a plain-text password still loads. It also checks that the two loggers write to separate files,
 * and that Common.GetImageFilePath finds an image beside the executable, preferring jpg over png.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace niconicoSeigaGetter.Tests
{
    [Collection("App")]
    public class SettingsTests
    {
        [Fact]
        public void SavedSettingsComeBackFromTheSettingsFile()
        {
            DataManager data = DataManager.GetInstance();
            data.MailAddress = "saved@example.com";
            data.Password = "savedpw";
            data.FolderPath = "/tmp/saved/";
            data.PeriodIndex = 3;
            data.StoreByRanking = false;
            // Every value is changed after saving, so only LoadSetting can bring back the saved
            // ones.
            data.SaveSetting();

            data.MailAddress = "changed@example.com";
            data.Password = "changed";
            data.FolderPath = "/tmp/changed/";
            data.PeriodIndex = 0;
            data.StoreByRanking = true;
            // Reload drops the in-memory settings and reads the stored ones, so the next check
            // sees what SaveSetting wrote.
            Properties.Settings.Default.Reload();
            // The stored password is expected not to contain the plain text.
            Assert.DoesNotContain("savedpw", (string)Properties.Settings.Default["Password"]);
            data.LoadSetting();

            Assert.Equal("saved@example.com", data.MailAddress);
            Assert.Equal("savedpw", data.Password);
            Assert.Equal("/tmp/saved/", data.FolderPath);
            Assert.Equal(3, data.PeriodIndex);
            Assert.False(data.StoreByRanking);

            // a password saved in plain text before it was encrypted is still read
            Properties.Settings.Default["Password"] = "plainpw";
            data.LoadSetting();
            Assert.Equal("plainpw", data.Password);

            data.FolderPath = "";
            // An empty folder path is expected to give a default under My Pictures, built with
            // backslashes on every platform.
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + "\\niconicoSeigaGetter\\", data.FolderPath);
        }

        [Fact]
        public void EachLoggerWritesToItsOwnFile()
        {
            // The unique id keeps lines from earlier runs from affecting the checks.
            string id = Guid.NewGuid().ToString("N");
            Loggers.BusinessLog.Info("business " + id);
            Loggers.DebugLog.Info("debug " + id);

            string business = Ui.ReadShared(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BusinessLog.log"));
            string debug = Ui.ReadShared(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DebugLog.log"));
            Assert.Contains("business " + id, business);
            Assert.DoesNotContain("debug " + id, business);
            Assert.Contains("debug " + id, debug);
            Assert.DoesNotContain("business " + id, debug);
        }

        [Fact]
        public void ImageBesideTheExecutablePrefersJpgOverPng()
        {
            string name = "test" + Guid.NewGuid().ToString("N");
            string folder = Path.GetDirectoryName(Application.ExecutablePath);
            string png = Path.Combine(folder, name + ".png");
            string jpg = Path.Combine(folder, name + ".jpg");
            try
            {
                // Before either file exists, an empty string is expected.
                Assert.Equal("", Common.GetImageFilePath(name));
                File.WriteAllText(png, "");
                // Backslashes are replaced so the result compares equal to a path built by
                // Path.Combine on a system that uses '/'.
                Assert.Equal(png, Common.GetImageFilePath(name).Replace('\\', '/'));
                File.WriteAllText(jpg, "");
                // With both files present, the jpg is expected to win.
                Assert.Equal(jpg, Common.GetImageFilePath(name).Replace('\\', '/'));
            }
            finally
            {
                // File.Delete does not throw for a missing file, so the cleanup works however far
                // the test got.
                File.Delete(png);
                File.Delete(jpg);
            }
        }
    }
}
