/*
 * Sends a message through the MailForm dialog to a local SMTP server on port 2525, collecting
 * every line the server prints. The test then checks the recipient line, decodes the Q-encoded
 * subject and the base64 body, and compares them with what was sent.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace niconicoSeigaGetter.Tests
{
    /// <summary>
    /// Sends through Debian's aiosmtpd on the mailSettings port; it prints each mail as received.
    /// </summary>
    [Collection("App")]
    public class MailTests
    {
        /// <summary>
        /// Decodes the text of a quoted-printable encoded word (=XX bytes, _ for a space).
        /// </summary>
        private static string DecodeQ(string text)
        {
            // Each match is either =XX, whose hex pair becomes one byte, or any single character
            // cast to a byte. For example, "A=3Db_c" becomes "A=b c". The cast keeps only the low
            // byte of a non-ASCII character.
            return Encoding.UTF8.GetString(Regex.Matches(text.Replace('_', ' '), "=([0-9A-F]{2})|.").Cast<Match>()
                .Select(m => m.Groups[1].Success ? Convert.ToByte(m.Groups[1].Value, 16) : (byte)m.Value[0]).ToArray());
        }

        [Fact]
        public void DemandButtonMailsTheMessageNamingTheApp()
        {
            StringBuilder received = new StringBuilder();
            // The GUID makes the message unique, so output left by another mail cannot pass the
            // body check.
            string message = "保存が止まります " + Guid.NewGuid().ToString("N");
            // The -u flag makes Python print unbuffered so lines arrive as soon as they are
            // printed. The handler runs on another thread, so appends and reads share a lock.
            using (System.Diagnostics.Process smtp = Ui.StartServer("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:2525", 2525,
                (sender, e) => { lock (received) { received.AppendLine(e.Data); } }))
            using (SearchForm form = Ui.ShowSearchForm())
            {
                try
                {
                    Ui.WhenShown<MailForm>(dialog =>
                    {
                        Ui.Get<TextBox>(dialog, "textBoxMessage").Text = message;
                        Ui.Click(dialog, "buttonSend");
                    });
                    Ui.Click(form, "buttonDemand");
                    // The server prints an END MESSAGE line after each mail, so seeing it means
                    // the whole mail has been captured.
                    Ui.WaitUntil(() => { lock (received) { return received.ToString().Contains("END MESSAGE"); } }, 20);
                }
                finally
                {
                    // Killing the server in finally frees port 2525 even when the wait times out.
                    smtp.Kill();
                }
            }

            string mail = received.ToString();
            Assert.Contains("To: support@example.com", mail);
            Assert.Equal("[ニコニコ静画保存くん(仮)] 不具合・要望", DecodeQ(Regex.Match(mail, @"Subject: =\?utf-8\?Q\?(.*)\?=").Groups[1].Value));
            // The pattern takes the first whitespace-free token after a blank line that runs up to
            // the marker line, so it expects the body as one base64 line.
            Assert.Equal(message, Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Match(mail, @"\n\r?\n(\S+)\r?\n-+ END MESSAGE").Groups[1].Value)));
        }
    }
}
