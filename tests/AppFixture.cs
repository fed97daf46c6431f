/*
 * Provides the fixture shared by every test in the "App" collection, plus the Ui helpers those
 * tests use to drive the real forms. The fixture configures logging and restores the configuration
 * system after the first System.Web call. It then starts the Python stub site and waits until its
 * port accepts connections, and it kills the stub when the collection ends. The Ui helpers reach
 * private fields by reflection, and they pump the Windows Forms message loop while waiting for a
 * condition. They also answer modal dialogs through a UI timer, which must be armed before the
 * click that opens the dialog because that click blocks until the dialog closes.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace niconicoSeigaGetter.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so tests that share the
    /// DataManager singleton and the stub site never overlap.
    /// </summary>
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    /// <summary>
    /// Configures log4net as Program.Main does and starts stubs/image_site.py on the port of the
    /// LoginUrl setting, with the account user@example.com / secret and two works a page.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        /// <summary>
        /// The stub server process is held here so Dispose can end it.
        /// </summary>
        private readonly Process imageSite;

        public AppFixture()
        {
            log4net.Config.XmlConfigurator.Configure();

            // Under Mono, the first use of System.Web (HttpUtility in GetImagesBy) swaps the
            // configuration system of a non-default AppDomain, such as the test host's, for one
            // that reads no App.config: use it once here and put the original back.
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            // The value is read before UrlEncode so that the same object can be written back after
            // System.Web has replaced it.
            object original = configSystem.GetValue(null);
            System.Web.HttpUtility.UrlEncode(" ");
            configSystem.SetValue(null, original);

            int port = new Uri(ConfigurationManager.AppSettings["LoginUrl"]).Port;
            // The script path is resolved relative to the test output folder, so it depends on how
            // deep that folder sits.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/image_site.py"));
            // The script path is quoted so that spaces survive. StartServer returns only after the
            // port accepts a TCP connection, and it fails the fixture after 20 seconds.
            imageSite = Ui.StartServer("python3", "\"" + script + "\" " + port + " user@example.com secret 2", port);
        }

        public void Dispose()
        {
            imageSite.Kill();
        }
    }

    static class Ui
    {
        /// <summary>
        /// GetField finds only a private field declared on the object's runtime type. A wrong name
        /// makes GetValue throw NullReferenceException on the null FieldInfo, and a wrong T throws
        /// InvalidCastException.
        /// </summary>
        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object owner, string buttonName)
        {
            // PerformClick runs the Click handlers synchronously, so a button that opens a modal
            // dialog returns only after that dialog closes.
            Get<Button>(owner, buttonName).PerformClick();
        }

        public static System.ComponentModel.BindingList<SearchInfo> List(SearchForm form)
        {
            // The cast assumes the grid is bound to a BindingList<SearchInfo>, so changing the
            // returned list changes the rows the form shows.
            return (System.ComponentModel.BindingList<SearchInfo>)Get<CustomDataGridView>(form, "dataGridView1").DataSource;
        }

        /// <summary>
        /// Types the word into the text box and clicks the add button beside it.
        /// </summary>
        public static void Add(SearchForm form, string textBoxName, string buttonName, string word)
        {
            Get<TextBox>(form, textBoxName).Text = word;
            Click(form, buttonName);
        }

        public static SearchForm ShowSearchForm()
        {
            SearchForm form = new SearchForm();
            form.Show();
            // Handling pending messages lets the form finish showing before the test reads or
            // draws its controls.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Answers the next dialog of type T from inside its modal loop.
        /// </summary>
        public static void WhenShown<T>(Action<T> answer) where T : Form
        {
            // A Windows Forms timer ticks through the message loop, so it also fires inside a
            // modal dialog's own loop, which is how the answer reaches the dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    // The first visible form of type T wins, and hidden instances are skipped.
                    if (form is T && form.Visible)
                    {
                        // The timer is disposed before answering so the answer runs once, even if
                        // answering opens another message loop.
                        timer.Dispose();
                        answer((T)form);
                        return;
                    }
                }
            };
            // The timer polls every 100 ms and never stops if no matching dialog appears.
            timer.Start();
        }

        public static void WaitUntil(Func<bool> condition, int seconds)
        {
            // With seconds = 20 the deadline is 20 seconds from now. A condition that is already
            // true returns at once without any assertion.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                // The test fails with "timed out" only on a check made after the deadline while
                // the condition is still false.
                Assert.True(DateTime.Now < end, "timed out");
                // Pumping messages lets UI updates, timers and work marshalled from other threads
                // run while the test thread waits, and the 20 ms sleep avoids a busy spin.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static Process StartServer(string fileName, string arguments, int port, DataReceivedEventHandler output = null)
        {
            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments);
            // Redirecting the output streams requires UseShellExecute to be false.
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Process process = Process.Start(info);
            // Adding a null handler does nothing, so without one the output is read and dropped.
            process.OutputDataReceived += output;
            process.BeginOutputReadLine();
            // Reading both pipes asynchronously keeps the child from blocking on a full output
            // buffer.
            process.BeginErrorReadLine();
            WaitUntil(() =>
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }, 20);
            return process;
        }

        public static string NewFolder()
        {
            // The "N" GUID format gives 32 hex digits, which makes a unique folder name. The
            // trailing "/" lets callers append a subfolder by concatenation, such as folder + "夏".
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string ReadShared(string path)
        {
            // FileShare.ReadWrite allows opening a log file that an appender still holds open for
            // writing.
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
