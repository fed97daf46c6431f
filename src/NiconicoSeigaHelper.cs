/*
 * Talks to the image site over HTTP: logs in for a session cookie, reads a result page of a
 * keyword, tag or illustrator search, and saves a work's image. The site's addresses are the
 * appSettings LoginUrl, KeywordSearchUrl, TagSearchUrl, IllustratorUrl and ImageUrl.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace niconicoSeigaGetter
{
    /// <summary>
    /// Holds no state. The caller keeps the CookieContainer filled by GetCookieContainer and passes
    /// it to the other methods, which is how the login session reaches later requests.
    /// </summary>
    public static class NiconicoSeigaHelper
    {
        /// <summary>
        /// ログインしてセッションのクッキーを得る（ログインできなければクッキーは空）
        /// </summary>
        /// <param name="mailAddress">メールアドレス</param>
        /// <param name="password">パスワード</param>
        /// <param name="container">クッキー</param>
        public static void GetCookieContainer(string mailAddress, string password, out CookieContainer container)
        {
            // A new container is made on every call, so a failed login still hands back a usable,
            // empty container rather than null.
            container = new CookieContainer();

            // Escaping leaves only ASCII characters, so ASCII encoding loses nothing; for example
            // "a+b@x" is sent as "a%2Bb%40x". A null mail address or password throws here, outside
            // the try.
            byte[] data = Encoding.ASCII.GetBytes("mail=" + Uri.EscapeDataString(mailAddress)
                + "&password=" + Uri.EscapeDataString(password));

            // Created before the try, so a missing or malformed LoginUrl setting throws to the
            // caller instead of being treated as a failed login.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["LoginUrl"]);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = data.Length;
            // Set-Cookie headers from the login response are stored in this container, which is
            // the method's only output.
            request.CookieContainer = container;

            try
            {
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                // Only the cookies matter, so the body is not read and the response is closed at
                // once.
                request.GetResponse().Close();
            }
            catch (WebException e)
            {
                // ログインできなかった（クッキーなしのまま）。エラー応答は閉じて接続を返す
                CloseResponse(e);
            }
        }

        /// <summary>
        /// 検索結果ページのHTMLを得る（取得できなければ空文字）
        /// </summary>
        /// <param name="container">クッキー</param>
        /// <param name="searchWord">検索ワード</param>
        /// <param name="searchType">検索種別(0:キーワード 1:タグ 2:絵師ID)</param>
        /// <param name="pageNum">ページ番号</param>
        /// <returns></returns>
        public static string GetPage(CookieContainer container, string searchWord, int searchType, int pageNum)
        {
            // searchType indexes this array as 0 keyword, 1 tag and 2 illustrator. Any other value
            // throws IndexOutOfRangeException, which is not caught.
            string[] urlKeys = { "KeywordSearchUrl", "TagSearchUrl", "IllustratorUrl" };
            // string.Format fills {0} in the configured template with the escaped word and {1}
            // with the page number. For example, "q={0}&p={1}" with "cat" and 2 gives "q=cat&p=2".
            string url = string.Format(ConfigurationManager.AppSettings[urlKeys[searchType]], Uri.EscapeDataString(searchWord), pageNum);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // Sends the session cookies, and any cookies this response sets are added to the same
            // shared container.
            request.CookieContainer = container;

            try
            {
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    // The body is always decoded as UTF-8, whatever charset the response declares.
                    return reader.ReadToEnd();
                }
            }
            catch (WebException e)
            {
                CloseResponse(e);
                // Any WebException gives an empty string, the same result as a page with an empty
                // body.
                return "";
            }
        }

        /// <summary>
        /// 作品の画像を「作品番号.拡張子」で保存する
        /// </summary>
        /// <param name="href">作品ページのURL</param>
        /// <param name="imageNumber">作品番号</param>
        /// <param name="container">クッキー</param>
        /// <param name="folderPath">保存フォルダ</param>
        /// <returns>保存できたか</returns>
        public static bool GetImage(string href, string imageNumber, CookieContainer container, string folderPath)
        {
            // Request creation is inside the try as well, so every failure is reported as false
            // instead of being thrown.
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format(ConfigurationManager.AppSettings["ImageUrl"], imageNumber));
                request.CookieContainer = container;
                // Sends the work page address as the Referer header along with the session
                // cookies.
                request.Referer = href;

                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    // Content-Typeから拡張子を決める（image/jpegなら.jpg）
                    string subType = response.ContentType.Split(';')[0].Split('/')[1].Trim();
                    // The extension comes from the MIME subtype. "image/jpeg; charset=x" gives
                    // "jpeg", which becomes ".jpg", and "image/png" becomes ".png". A Content-Type
                    // without a '/' makes the index throw, which the general catch turns into
                    // false.
                    string extension = (subType == "jpeg") ? ".jpg" : "." + subType;

                    // File.Create replaces an existing file of the same name, so saving a work
                    // again overwrites it. The folder must already exist, otherwise this throws
                    // and the method returns false.
                    using (FileStream file = File.Create(Path.Combine(folderPath, imageNumber + extension)))
                    {
                        // Copies the body to disk as it arrives, without holding the whole image
                        // in memory.
                        stream.CopyTo(file);
                    }
                }
                return true;
            }
            catch (WebException e)
            {
                CloseResponse(e);
                return false;
            }
            catch (Exception)
            {
                // Other failures, such as an odd Content-Type, a missing folder or a disk error,
                // also end as a plain false.
                return false;
            }
        }

        /// <summary>
        /// エラー応答を閉じる（閉じないとホストごとの接続数の上限で次の要求が止まる）
        /// </summary>
        private static void CloseResponse(WebException e)
        {
            // Failures with no HTTP reply, such as a name lookup failure or a timeout, carry a
            // null Response.
            if (e.Response != null)
            {
                e.Response.Close();
            }
        }
    }
}
