/*
 * Checks that the account and folder buttons of SearchForm open dialogs filled from the
 * DataManager singleton, and that confirmed values are stored back there. Each test seeds the
 * singleton, arms the dialog answer with WhenShown, then clicks the button. Because the click
 * returns only after the dialog closes, the asserts that follow see the outcome.
 */
using System.Windows.Forms;
using Xunit;

namespace niconicoSeigaGetter.Tests
{
    [Collection("App")]
    public class DialogTests
    {
        [Fact]
        public void AccountButtonShowsTheAccountAndKeepsTheNewOne()
        {
            // The singleton outlives each test, so the test sets every value it later checks.
            DataManager.GetInstance().MailAddress = "old@example.com";
            DataManager.GetInstance().Password = "oldpw";
            string[] shown = null;
            using (SearchForm form = Ui.ShowSearchForm())
            {
                Ui.WhenShown<AccountForm>(dialog =>
                {
                    // The values are captured before the text boxes change, so they show what the
                    // dialog opened with.
                    shown = new[] { dialog.MailAddress, dialog.Password };
                    Ui.Get<TextBox>(dialog, "textBoxMailAddress").Text = "new@example.com";
                    Ui.Get<TextBox>(dialog, "textBoxPassword").Text = "newpw";
                    Ui.Click(dialog, "buttonOK");
                });
                Ui.Click(form, "buttonAccountSetting");
            }

            Assert.Equal(new[] { "old@example.com", "oldpw" }, shown);
            Assert.Equal("new@example.com", DataManager.GetInstance().MailAddress);
            Assert.Equal("newpw", DataManager.GetInstance().Password);
        }

        [Fact]
        public void FolderButtonKeepsAConfirmedFolderEndingWithASeparator()
        {
            DataManager.GetInstance().FolderPath = "/tmp/old/";
            string shown = null;
            using (SearchForm form = Ui.ShowSearchForm())
            {
                Ui.WhenShown<StoringFolderForm>(dialog =>
                {
                    shown = dialog.FolderPath;
                    Ui.Get<TextBox>(dialog, "textBoxFolderPath").Text = "/tmp/chosen";
                    Ui.Click(dialog, "buttonOK");
                });
                Ui.Click(form, "buttonSelectFolder");
                Assert.Equal("/tmp/old/", shown);
                // "/tmp/chosen", typed without a separator, is expected back as "/tmp/chosen/".
                Assert.Equal("/tmp/chosen/", DataManager.GetInstance().FolderPath);

                Ui.WhenShown<StoringFolderForm>(dialog =>
                {
                    Ui.Get<TextBox>(dialog, "textBoxFolderPath").Text = "/tmp/cancelled";
                    Ui.Click(dialog, "buttonCancel");
                });
                Ui.Click(form, "buttonSelectFolder");
                // Cancel must leave the value stored by the first answer, even though its text box
                // was edited.
                Assert.Equal("/tmp/chosen/", DataManager.GetInstance().FolderPath);
            }
        }
    }
}
