/*
 * Runs whole save sessions against the stub site. Rows are added as keyword, tag or illustrator
 * searches, the start button launches the worker, and the run counts as finished when the start
 * button is enabled again. Each test gets a new temp folder, and images land in one subfolder per
 * row. The tests read a row State of 1 as saving, 2 as finished and 3 as stopped.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace niconicoSeigaGetter.Tests
{
    /// <summary>
    /// Runs the worker thread against stubs/image_site.py, whose works.tsv holds 夏の空, 夏の海 and
    /// 夏の山 (tag 風景) by illustrator 111111, 冬の空 (tag 雪) and ねこ by 222222 みどり, and
    /// blue bird by 333333.
    /// </summary>
    [Collection("App")]
    public class SaveTests
    {
        /// <summary>
        /// Points DataManager at a new save folder and the given account; returns the folder.
        /// </summary>
        private static string Prepare(string mailAddress, string password)
        {
            string folder = Ui.NewFolder();
            DataManager.GetInstance().FolderPath = folder;
            DataManager.GetInstance().MailAddress = mailAddress;
            DataManager.GetInstance().Password = password;
            return folder;
        }

        private static void Add(SearchForm form, bool tag, string word)
        {
            // The radio button decides whether the shared word box adds a tag or a keyword row, so
            // it is set before every add.
            Ui.Get<RadioButton>(form, tag ? "radioButtonTag" : "radioButtonKeyword").Checked = true;
            Ui.Add(form, "textBoxSearchWord", "buttonAddSearchWord", word);
        }

        private static string[] Files(string folder)
        {
            // Sorting makes the result independent of directory listing order, and a missing
            // folder counts as empty.
            return Directory.Exists(folder) ? Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name).ToArray() : new string[0];
        }

        private static void WaitForEnd(SearchForm form)
        {
            // The single 120-second limit covers every row of the run.
            Ui.WaitUntil(() => Ui.Get<Button>(form, "buttonStartSearch").Enabled, 120);
        }

        [Fact]
        public void StartAsksForTheAccountThenSavesEveryRow()
        {
            // The empty account makes the start button ask for one through AccountForm before
            // saving.
            string folder = Prepare("", "");
            using (SearchForm form = Ui.ShowSearchForm())
            {
                Add(form, false, "夏");
                Add(form, true, "雪");
                Ui.Add(form, "textBoxIllustratorID", "buttonAddIllustratorID", "222222");
                Add(form, false, "存在しない");
                Add(form, false, "blue bird");
                Ui.WhenShown<AccountForm>(dialog =>
                {
                    dialog.MailAddress = "user@example.com";
                    dialog.Password = "secret";
                    Ui.Click(dialog, "buttonOK");
                });
                Ui.Click(form, "buttonStartSearch");
                WaitForEnd(form);

                System.ComponentModel.BindingList<SearchInfo> list = Ui.List(form);
                // Three matching works at two per page span pages 1 and 2, which is why the first
                // row reports its second page as done.
                Assert.Equal(new[] { "1000001.png", "1000002.png", "1000003.png" }, Files(folder + "夏"));
                Assert.Equal(new[] { "2000001.png" }, Files(folder + "雪"));
                Assert.Equal(new[] { "2000001.png", "2000002.png" }, Files(folder + "222222_みどり"));
                // A word with no hits is expected to create no folder, and its progress stays 0,
                // the fourth value below.
                Assert.False(Directory.Exists(folder + "存在しない"));
                Assert.Equal(new[] { "3000001.png" }, Files(folder + "blue bird"));
                // Different bytes show that each file holds its own image rather than one download
                // repeated.
                Assert.NotEqual(File.ReadAllBytes(folder + "夏/1000001.png"), File.ReadAllBytes(folder + "夏/1000002.png"));

                Assert.All(list, info => Assert.Equal(2, info.State));
                Assert.Equal(new[] { 100, 100, 100, 0, 100 }, list.Select(info => info.Progress));
                Assert.Equal("[2ページ目完了] [保存画像数:3 / 画像総数:3]", list[0].Description);
                // The illustrator row's description and folder also carry the name the site
                // returns for that ID.
                Assert.Equal("[絵師:みどり] [1ページ目完了] [保存画像数:2 / 画像総数:2]", list[2].Description);
                Assert.Equal(folder + "222222_みどり", list[2].FolderPath);
            }
        }

        [Fact]
        public void WrongPasswordWritesFailedSavesToTheDebugLog()
        {
            // A wrong password is expected to save nothing and to log each failed image instead.
            string folder = Prepare("user@example.com", "wrong");
            using (SearchForm form = Ui.ShowSearchForm())
            {
                Add(form, false, "ねこ");
                Ui.Click(form, "buttonStartSearch");
                WaitForEnd(form);
            }

            Assert.Empty(Files(folder + "ねこ"));
            // ReadShared is used because the log file is still held open by its appender.
            Assert.Contains("保存失敗 1枚目 / 1ページ目 画像URL:http://seiga.nicovideo.jp/seiga/im2000002",
                Ui.ReadShared(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "DebugLog.log")));
        }

        [Fact]
        public void StopEndsTheWorkerAndMarksTheRowStopped()
        {
            string folder = Prepare("user@example.com", "secret");
            using (SearchForm form = Ui.ShowSearchForm())
            {
                Add(form, true, "風景");
                Ui.Click(form, "buttonStartSearch");
                // The stop is sent only once the row is in state 1, so it reaches a running
                // worker.
                Ui.WaitUntil(() => Ui.List(form)[0].State == 1, 30);
                Ui.Click(form, "buttonStopSearch");
                Ui.WaitUntil(() => Ui.List(form)[0].State == 3, 30);

                // Once stopped, the form is expected to clear its private thread field and
                // re-enable the start button.
                Assert.Null(Ui.Get<System.Threading.Thread>(form, "thread"));
                Assert.True(Ui.Get<Button>(form, "buttonStartSearch").Enabled);
                // The stop is expected to land before all three works tagged 風景 are saved.
                Assert.True(Files(folder + "風景").Length < 3);
            }
        }
    }
}
