/*
 * Keeps a list of keyword, tag and illustrator-ID searches in a grid and downloads the matching
 * images on a background thread. Rows live in a BindingList bound to the grid. Starting a run
 * copies clones of the rows into a synchronized collection, and the worker takes searches from its
 * front one at a time. For each search the worker fetches result pages one by one, parses them
 * with regular expressions and saves images through NiconicoSeigaHelper. It reports state, detail
 * text, progress and folder path by posting delegates to the UI thread, which finds the row by
 * Identifier. Stopping sets a volatile flag, joins the thread and clears the queue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using System.Net;
using System.Diagnostics;

namespace niconicoSeigaGetter
{
    /// <summary>
    /// Search types used throughout are 0 for keyword, 1 for tag and 2 for illustrator ID. Row
    /// states set here are 1 while a search runs, 2 when it finishes and 3 when it ends because of
    /// a stop request.
    /// </summary>
    public sealed class SearchForm : Form
    {
        /**
         * スレッド状態
         */
        private volatile bool bThreadEnd;


        /**
         * ワーカースレッド
         */
        private Thread thread;

        /**
         * スレッド間で共通使用するデータ
         */
        private SynchronizedCollection<SearchInfo> safeCollection;

        /**
         * 保存処理中か
         */
        private bool bDownloadProcessing;

        /**
         * 保存停止処理を呼び出すデリゲート
         */
        private delegate void StopSearchDelegate(object sender, EventArgs e);

        /**
         * データグリットビューの状態を設定するデリゲート
         */
        private delegate void SetStateToDataGridViewDelegate(int identifier, int state);
        /// <summary>
        /// Each delegate type matches the signature of one Set*ToDataGridView method, so the worker
        /// can pass it to BeginInvoke with an object array holding the identifier and the new
        /// value.
        /// </summary>
        private delegate void SetDetailToDataGridViewDelegate(int identifier, string description);
        private delegate void SetProgressToDataGridViewDelegate(int identifier, int progress);
        private delegate void SetFolderPathToDataGridViewDelegate(int identifier, string folderPath);

        /**
         * デリゲートのインスタンス
         */
        private SetStateToDataGridViewDelegate setStateToDataGridViewDelegate;
        /// <summary>
        /// Instances are built once in the constructor and reused for every BeginInvoke the worker
        /// makes, so no delegate is allocated per update.
        /// </summary>
        private SetDetailToDataGridViewDelegate setDetailToDataGridViewDelegate;
        private SetProgressToDataGridViewDelegate setProgressToDataGridViewDelegate;
        private SetFolderPathToDataGridViewDelegate setFolderPathToDataGridViewDelegate;

        /**
         * クローズフラグ
         */
        private bool closeFlag;

        /// <summary>
        /// コンストラクター
        /// </summary>
        public SearchForm()
        {
            // Must run first: it creates dataGridView1 and the other controls that
            // InitDataGridView and the handlers use.
            InitializeComponent();

            // A new form starts idle, with no worker, an empty queue and no pending stop request.
            this.bThreadEnd = false;
            this.thread = null;
            // The queue shared with the worker is created once and reused by every run; the stop
            // handler empties it.
            this.safeCollection = new SynchronizedCollection<SearchInfo>();
            this.bDownloadProcessing = false;
            this.closeFlag = false;

            this.setStateToDataGridViewDelegate = new SetStateToDataGridViewDelegate(SetStateToDataGridView);
            this.setDetailToDataGridViewDelegate = new SetDetailToDataGridViewDelegate(SetDetailToDataGridView);
            this.setProgressToDataGridViewDelegate = new SetProgressToDataGridViewDelegate(SetProgressToDataGridView);
            this.setFolderPathToDataGridViewDelegate = new SetFolderPathToDataGridViewDelegate(SetFolderPathToDataGridView);

            // Columns and the data source are attached only after the fields are set, so the grid
            // is ready before the form is shown.
            InitDataGridView();
        }


        /// <summary>
        /// クローズフラグのプロパティ
        /// </summary>
        public bool CloseFlag
        {
            // Set-only; the value is kept in closeFlag and there is no getter.
            set
            {
                this.closeFlag = value;
            }
        }

        /// <summary>
        /// データグリットビュー初期化
        /// </summary>
        private void InitDataGridView()
        {
            // 自動生成コラムを無効化
            this.dataGridView1.AutoGenerateColumns = false;

            // データソースを設定
            BindingList<SearchInfo> searchWordInfos = new BindingList<SearchInfo>();
            // This BindingList is the grid's single row store, and every handler casts DataSource
            // back to BindingList<SearchInfo>, so they all depend on that type.
            this.dataGridView1.DataSource = searchWordInfos;

            // 状態を表すコラム
            DataGridViewImageColumn stateImageColumn = new DataGridViewImageColumn();
            // Each DataPropertyName must match a SearchInfo property name. With
            // AutoGenerateColumns off, only these five columns appear, in the order they are
            // added.
            stateImageColumn.DataPropertyName = "StateImage";
            stateImageColumn.Name = "StateImage";
            stateImageColumn.HeaderText = "状態";
            stateImageColumn.ReadOnly = true;
            stateImageColumn.MinimumWidth = 50;
            this.dataGridView1.Columns.Add(stateImageColumn);

            DataGridViewTextBoxColumn searchWordColumn = new DataGridViewTextBoxColumn();
            searchWordColumn.DataPropertyName = "SearchWord";
            searchWordColumn.Name = "SearchWord";
            searchWordColumn.HeaderText = "検索ワード";
            searchWordColumn.ReadOnly = true;
            searchWordColumn.MinimumWidth = 100;
            this.dataGridView1.Columns.Add(searchWordColumn);

            DataGridViewTextBoxColumn typeColumn = new DataGridViewTextBoxColumn();
            typeColumn.DataPropertyName = "Type";
            typeColumn.Name = "Type";
            typeColumn.HeaderText = "検索種別";
            typeColumn.ReadOnly = true;
            typeColumn.MinimumWidth = 80;
            this.dataGridView1.Columns.Add(typeColumn);

            DataGridViewTextBoxColumn descriptionColumn = new DataGridViewTextBoxColumn();
            descriptionColumn.DataPropertyName = "Description";
            descriptionColumn.Name = "Description";
            descriptionColumn.HeaderText = "詳細";
            descriptionColumn.ReadOnly = true;
            descriptionColumn.MinimumWidth = 200;
            this.dataGridView1.Columns.Add(descriptionColumn);

            // Progress cells show SearchInfo.Progress, which the worker sets as a whole-number
            // percentage.
            DataGridViewProgressBarColumn progressBarColumn = new DataGridViewProgressBarColumn();
            
            progressBarColumn.DataPropertyName = "Progress";
            progressBarColumn.Name = "Progress";
            progressBarColumn.HeaderText = "プログレス";
            progressBarColumn.ReadOnly = true;
            progressBarColumn.MinimumWidth = 100;
            this.dataGridView1.Columns.Add(progressBarColumn);

            // If background.jpg is missing or unreadable, the exception is swallowed and the grid
            // keeps its default background.
            try
            {
                // 背景画像
                this.dataGridView1.BackImage = Image.FromFile(@"background.jpg");
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// フォームロード時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 検索ワード追加ボタンの押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAddSearchWord_Click(object sender, EventArgs e)
        {
            // Empty text is ignored. Otherwise the search type is 0 when the keyword radio button
            // is checked and 1 for tag.
            if (!string.IsNullOrEmpty(this.textBoxSearchWord.Text))
            {
                BindingList<SearchInfo> list = (BindingList<SearchInfo>)this.dataGridView1.DataSource;
                SearchInfo info = new SearchInfo(this.textBoxSearchWord.Text, (this.radioButtonKeyword.Checked? 0 : 1));
                list.Add(info);
                
                // While a run is active the worker reads only the shared queue, so a clone is
                // appended there as well. The new search is processed after the ones already ahead
                // of it.
                if (this.bDownloadProcessing)
                {
                    this.safeCollection.Add((SearchInfo)info.Clone());
                }
                

                this.textBoxSearchWord.Text = "";
            }
        }

        /// <summary>
        /// 絵師ID追加ボタンの押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAddIllustratorID_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.textBoxIllustratorID.Text))
            {
                BindingList<SearchInfo> list = (BindingList<SearchInfo>)this.dataGridView1.DataSource;
                // Illustrator IDs always use search type 2; the text is not checked for being
                // numeric here.
                SearchInfo info = new SearchInfo(this.textBoxIllustratorID.Text, 2);
                list.Add(info);

                // As with keywords, a running worker only sees the search if its own clone is
                // added to the queue.
                if (this.bDownloadProcessing)
                {
                    this.safeCollection.Add((SearchInfo)info.Clone());
                }
                
                this.textBoxIllustratorID.Text = "";
            }
        }

        /// <summary>
        /// 検索ワード削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDeleteSearchWord_Click(object sender, EventArgs e)
        {
            BindingList<SearchInfo> searchWordInfos = (BindingList<SearchInfo>)this.dataGridView1.DataSource;

            // 選択した項目が削除中でないかチェック
            for (int j = 0; j < this.dataGridView1.SelectedRows.Count; j++)
            {
                // Selected rows are mapped to list items by index, which works because the grid is
                // bound directly to this list.
                int index = this.dataGridView1.SelectedRows[j].Index;
                SearchInfo info = searchWordInfos[index];


                int count = 0;
                SearchInfo info2;
                // The lock keeps the worker from reading the queue while an entry is removed.
                // Entries are matched by Identifier because the queue holds clones, not the row
                // objects.
                lock (this.safeCollection.SyncRoot)
                {
                    
                    for (count = 0; count < safeCollection.Count; count++)
                    {
                        info2 = safeCollection[count];


                        // コレクションの要素を削除
                        if (info.Identifier == info2.Identifier && info.State != 1)
                        {
                            safeCollection.Remove(info2);
                            break;
                        }
                    }
                    
                }
                
            }

            // Rows are removed from the bound list in a second pass, after the queue has been
            // updated. The new-row placeholder has no bound item and is skipped.
            foreach (DataGridViewRow row in this.dataGridView1.SelectedRows)
            {
                if (!row.IsNewRow)
                {
                    SearchInfo info = (SearchInfo)row.DataBoundItem;

                    // 削除中でないか
                    if (info.State != 1)
                    {
                        // Rows still running (state 1) stay in the grid, matching the queue rule
                        // above.
                        searchWordInfos.Remove(info);
                    }

                }
            }
        }
        /// <summary>
        /// 保存実行ボタンの押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonStartSearch_Click(object sender, EventArgs e)
        {
            // Clears any earlier stop request before the new worker begins reading the flag.
            this.bThreadEnd = false;

            // アカウント未設定ならアカウント設定ウィンドウを開く
            while (string.IsNullOrEmpty(DataManager.GetInstance().MailAddress) || string.IsNullOrEmpty(DataManager.GetInstance().Password))
            {
                // The dialog repeats until both the mail address and the password are non-empty.
                // Cancelling returns before anything is queued or started.
                AccountForm accountForm = new AccountForm();
                accountForm.Owner = this;
                accountForm.MailAddress = DataManager.GetInstance().MailAddress;
                accountForm.Password = DataManager.GetInstance().Password;
                DialogResult result = accountForm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // アカウント設定
                    DataManager.GetInstance().MailAddress = accountForm.MailAddress;
                    DataManager.GetInstance().Password = accountForm.Password;
                }
                else
                {
                    // キャンセルされたら保存を開始しない
                    return;
                }
            }
            

            // Every current row is cloned into the queue, including ones finished in an earlier
            // run, so starting again repeats all searches.
            BindingList<SearchInfo> searchWordInfos = (BindingList<SearchInfo>)this.dataGridView1.DataSource;

            // ワーカースレッドでループするためのコレクションに引渡す
            for (int j = 0; j < this.dataGridView1.Rows.Count; j++)
            {
                SearchInfo info = searchWordInfos[j];
                // Clones keep the worker away from the objects bound to the grid; those are
                // changed only on the UI thread through the posted delegates.
                this.safeCollection.Add((SearchInfo)info.Clone());
            }

            // ワーカースレッド処理開始
            this.thread = new Thread(new ThreadStart(WorkerThread));
            // As a background thread it does not keep the process alive if the form closes during
            // a download.
            this.thread.IsBackground = true;
            this.thread.Start();
            
            // ボタン活性状態を切替
            this.buttonStartSearch.Enabled = false;

            // From here on the add buttons also enqueue new rows for the running worker.
            this.bDownloadProcessing = true;
        }

        /// <summary>
        /// 停止ボタンの押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonStopSearch_Click(object sender, EventArgs e)
        {
            // ワーカースレッド終了
            this.EndThread();

            // コレクションをクリア
            this.safeCollection.Clear();

            
            // 保存処理停止
            this.bDownloadProcessing = false;

            // ボタン活性状態を切替
            this.buttonStartSearch.Enabled = true;
        }

        /// <summary>
        /// データグリットビューの状態を設定
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="state"></param>
        private void SetStateToDataGridView(int identifier, int state)
        {
            // Linear search by Identifier; only the first match is updated. If the row was deleted
            // after its clone was queued, nothing is found and the call does nothing.
            BindingList<SearchInfo> list = (BindingList<SearchInfo>)this.dataGridView1.DataSource;

            for (int i=0; i<list.Count; i++)
            {
                SearchInfo info = list[i];

                if (identifier == info.Identifier)
                {
                    info.State = state;

                    break;
                }
            }
        }

        /// <summary>
        /// データグリットビューの検索情報を設定
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="description"></param>
        private void SetDetailToDataGridView(int identifier, string description)
        {
            // Same lookup as SetStateToDataGridView. It runs on the UI thread via BeginInvoke, so
            // the bound list is only changed from that thread.
            BindingList<SearchInfo> list = (BindingList<SearchInfo>)this.dataGridView1.DataSource;

            for (int i = 0; i < list.Count; i++)
            {
                SearchInfo info = list[i];

                if (identifier == info.Identifier)
                {
                    info.Description = description;
                    break;
                }
            }
            
        }

        /// <summary>
        /// データグリットビューのプログレス設定
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="progress"></param>
        private void SetProgressToDataGridView(int identifier, int progress)
        {
            // The value is stored as given; the worker computes it as saved count times 100
            // divided by the total.
            BindingList<SearchInfo> list = (BindingList<SearchInfo>)this.dataGridView1.DataSource;

            for (int i = 0; i < list.Count; i++)
            {
                SearchInfo info = list[i];

                if (identifier == info.Identifier)
                {
                    info.Progress = progress;
                    break;
                }
            }
        }

        /// <summary>
        /// データグリットビューのフォルダパス設定
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="folderPath"></param>
        private void SetFolderPathToDataGridView(int identifier, string folderPath)
        {
            // The stored path is what a double-click on the row opens.
            BindingList<SearchInfo> list = (BindingList<SearchInfo>)this.dataGridView1.DataSource;

            for (int i = 0; i < list.Count; i++)
            {
                SearchInfo info = list[i];

                if (identifier == info.Identifier)
                {
                    info.FolderPath = folderPath;
                    break;
                }
            }
        }

        /// <summary>
        /// 保存動作のワーカースレッド処理
        /// </summary>
        private void WorkerThread()
        {


            // The head of the queue is read but not removed, so it stays in the queue while it is
            // processed. It is removed only after GetImagesBy returns.
            do
            {
                SearchInfo info = null;
                lock (this.safeCollection.SyncRoot)
                {
                    if (this.safeCollection.Count > 0)
                    {
                        info = this.safeCollection[0];
                    }
                }


                // An empty queue ends the run normally, the same way a stop request does.
                if (null == info)
                {
                    // 探すところが無くなったらループ処理から抜ける
                    break;
                }



                // BeginInvoke needs a window handle, so an update is dropped when the form has
                // none. Every post from the worker is guarded this way.
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(this.setStateToDataGridViewDelegate, new object[] { info.Identifier, 1 });

                }

                // Runs the whole search on this thread. It returns early on a stop request or when
                // the page reports no images.
                this.GetImagesBy(info);

                if (this.IsHandleCreated)
                {
                    // State 3 marks a search cut short by a stop request and 2 one that completed.
                    // A search whose page showed zero images also ends as 2 unless a stop is
                    // pending.
                    this.BeginInvoke(this.setStateToDataGridViewDelegate, new object[] { info.Identifier, this.bThreadEnd ? 3 : 2 });
                }

                // 探しきったら削除
                this.safeCollection.Remove(info);


            } while (!this.bThreadEnd);

            if (this.IsHandleCreated)
            {
                // When the loop ends, either on its own or after a stop, the UI runs the stop
                // handler to clear the queue and re-enable the start button. Its Join then waits
                // for this thread to exit.
                this.BeginInvoke(new StopSearchDelegate(buttonStopSearch_Click), new object[] { null, EventArgs.Empty });
            }


        }


        /// <summary>
        /// 正規表現で最初にマッチした対象の文字列を得る
        /// </summary>
        /// <param name="str">対象文字列</param>
        /// <param name="expression">正規表現</param>
        /// <returns></returns>
        private string GetFirstMatchString(string str, string expression)
        {
            // Returns group 1 of the first match, or an empty string when nothing matches. For
            // example, pattern ([0-9]+)件 on the text 120件 gives 120. A pattern with no capture
            // group yields an empty string.
            Regex regex = new Regex(expression, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            MatchCollection matches = regex.Matches(str);
            foreach (Match match in matches)
            {
                return match.Groups[1].Value;
            }

            return "";
        }

        /// <summary>
        /// フォルダ名に使用できない文字を取り除く
        /// </summary>
        /// <param name="name">フォルダ名</param>
        /// <returns></returns>
        private string RemoveInvalidFileNameChars(string name)
        {
            // Every character reported by Path.GetInvalidFileNameChars is stripped, so a:b becomes
            // ab on Windows. Path separators are removed too, keeping the result a single folder
            // name.
            foreach (char invalidChar in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(invalidChar.ToString(), "");
            }

            return name;
        }

        /// <summary>
        /// 検索ワードにマッチする画像の取得
        /// </summary>
        /// <param name="info">検索情報</param>
        private void GetImagesBy(SearchInfo info)
        {
            // 検索ページ
            int pageNum = 1;

            // ランダム時間
            int maxRandomTime = 5000; // 5000ミリ秒
            // One generator per search, used to pick the pause between image downloads.
            Random random = new Random();


            // Type and word are read once; the type decides which patterns are used below.
            int searchType = info.SearchType;
            string searchWord = info.SearchWord;

            // 保存対象ファイル数
            int fileCount = 0;

            // 最終ページか
            bool bLastPage = false;

            // One pass per result page, starting at page 1 and ending after the page whose next
            // link is not a link.
            do
            {
                // 毎回ログイン処理をする（ログインしていないと表示されない画像がある）
                string mailAddress = DataManager.GetInstance().MailAddress;
                string pass = DataManager.GetInstance().Password;
                CookieContainer container;
                // A new login cookie set is obtained for every page, and all requests for that
                // page and its images use this container.
                NiconicoSeigaHelper.GetCookieContainer(mailAddress, pass, out container);

                // 中断指示がないかチェック
                if (this.bThreadEnd)
                {

                    // Breaking here leaves the page loop at once, before the page is fetched.
                    break;
                }


                // Fetches the HTML for this word, type and page number; all parsing below works on
                // this one string.
                string html = NiconicoSeigaHelper.GetPage(container, searchWord, searchType, pageNum);
                
                // 中断指示がないかチェック
                if (this.bThreadEnd)
                {

                    break;
                }

                // 次のページへのリンクが無い（最終ページ）かチェック
                bLastPage = false;
                string matchString = "";
                if (info.SearchType == 0 || info.SearchType == 1)
                {
                    // Keyword and tag pages hold 20 items and illustrator pages 25. When the
                    // next-items text sits in a non-link span, there is no further page. The
                    // string is used as a regex pattern unchanged.
                    matchString = String.Format("<span class=\"nolink\">&nbsp;次の{0:d}件&gt;&gt;</span>", 20);
                }
                else if (info.SearchType == 2)
                {
                    matchString = String.Format("<span class=\"nolink\">&nbsp;次の{0:d}件&gt;&gt;</span>", 25);
                }
                

                // Any match marks this page as the last one.
                Regex regex = new Regex(matchString, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                MatchCollection matches = regex.Matches(html);
                foreach (Match match in matches)
                {
                    bLastPage = true;
                    break;
                }
                
                // 画家の方なら名前を抽出
                string illustratorName = "";
                if (info.SearchType == 2)
                {
                    // The ID is regex-escaped before it is inserted. Group 1 captures the title
                    // attribute, which becomes the illustrator name in the folder and detail text.
                    string matchString2 = String.Format("<a id=\"nicodic_user_{0:s}\" title=\"([^\"]+)\"", Regex.Escape(info.SearchWord));
                    illustratorName = GetFirstMatchString(html, matchString2);
                }

                // イラスト検索時はイラストタグからトータルの画像数を先に取得する
                int pictureTotalCount = 0;
                {
                    string matchString2 = "";
                    if (info.SearchType == 0)
                    {
                        // The word is URL-encoded as it appears in the page link, then
                        // regex-escaped so that characters such as + or % match literally. Group 1
                        // is the illustration count.
                        matchString2 = String.Format("<a href=\"/search/{0:s}\\?track=seiga_illust_keyword&target=illust\">イラスト\\(([0-9]+)\\)</a></div>", Regex.Escape(System.Web.HttpUtility.UrlEncode(searchWord)));
                    }
                    else if (info.SearchType == 1)
                    {
                        matchString2 = "画像数：<strong class=\"search_total\">([0-9]+)件</strong>";
                    }
                    else if (info.SearchType == 2)
                    {
                        matchString2 = "<span class=\"title_text\">このユーザーの投稿イラスト一覧&nbsp;\\(([0-9]+)枚\\)";
                    }

                    
                    // TryParse leaves 0 when no count is found, for example when the page layout
                    // differs. That value is then treated as no images.
                    int.TryParse(GetFirstMatchString(html, matchString2), out pictureTotalCount);
                    
                    // Returning here skips folder creation, so a search with no results leaves no
                    // folder. The total is read again on every page.
                    if (0 == pictureTotalCount)
                    {
                        // イラストが0個ならもう処理しない
                        return;
                    }
                
                }

                // 抽出文字列保持変数
                List<string> hrefs = new List<string>();
                List<string> imageNumbers = new List<string>();

                // 保持する正規表現は別の場所でも使わなければそのまま記載してしまう
                string matchString3 = @"href=""(http://seiga\.nicovideo\.jp/seiga/im[0-9]{6,8})"" ><img src=""http://lohas\.nicoseiga\.jp/thumb/([0-9]{6,8})q\?([0-9]{10})?"" alt="""">";
                // Group 1 is the image page link and group 2 the 6 to 8 digit image number from
                // the thumbnail. Keyword results carry a tracking query on the link, so they need
                // their own pattern.
                if (info.SearchType == 0)
                {
                    matchString3 = @"href=""(http://seiga\.nicovideo\.jp/seiga/im[0-9]{6,8})\?track=seiga_illust_keyword"" ><img src=""http://lohas\.nicoseiga\.jp/thumb/([0-9]{6,8})q\?([0-9]{10})?"" alt="""">";
                }

                Regex regex2 = new Regex(matchString3, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                MatchCollection matches2 = regex2.Matches(html);
                // データ取得
                foreach (Match match in matches2)
                {
                    // Links and numbers are appended in pairs, so hrefs[i] and imageNumbers[i]
                    // always come from the same thumbnail.
                    string href = match.Groups[1].Value;
                    hrefs.Add(href);
                    imageNumbers.Add(match.Groups[2].Value);
                }

                // 中断指示がないかチェック
                if (this.bThreadEnd)
                {
                    break;
                }

                // The folder name is appended directly to FolderPath. For illustrator searches it
                // becomes ID_name; for example, 123456 with name A:B gives 123456_AB.
                string createFolderPath = DataManager.GetInstance().FolderPath + RemoveInvalidFileNameChars(searchWord);
                if (info.SearchType == 2)
                {
                    createFolderPath = DataManager.GetInstance().FolderPath + RemoveInvalidFileNameChars(searchWord + '_' + illustratorName);
                }

                // 保存フォルダを作成
                Directory.CreateDirectory(createFolderPath);

                if (this.IsHandleCreated)
                {
                    // Posting the path lets a double-click on the row open the folder while
                    // downloading continues.
                    this.BeginInvoke(this.setFolderPathToDataGridViewDelegate, new object[] { info.Identifier, createFolderPath });
                }

                string descriptionString = "";

                // 繰り返し文を増やすと読みづらくなるためネストは多くしない
                for (int i = 0; i < hrefs.Count; i++)
                {
                    string href = hrefs[i];
                    string imageNumber = imageNumbers[i];

                    // 画像保存
                    bool bGetImageSuceeded = NiconicoSeigaHelper.GetImage(href, imageNumber, container, createFolderPath);

                    // Counted before the result is checked, so failed downloads still count toward
                    // the saved number and the progress.
                    fileCount++;

                    descriptionString = string.Format("[{0:d}枚目 / {1:d}ページ目] [保存画像数:{2:d} / 画像総数:{3:d}]",
                                                    i + 1, pageNum, fileCount, pictureTotalCount);
                    // 絵師さん検索ならそれを加える
                    if (info.SearchType == 2)
                    {
                        descriptionString = "[絵師:" + illustratorName + "] " + descriptionString;
                    }

                    if (this.IsHandleCreated)
                    {
                        // Progress is an integer percentage: 3 files out of 40 gives 3 * 100 / 40
                        // = 7. pictureTotalCount cannot be 0 here because of the early return
                        // above.
                        this.BeginInvoke(this.setDetailToDataGridViewDelegate, new object[] { info.Identifier, descriptionString });

                        
                        // プログレスバー更新
                        this.BeginInvoke(this.setProgressToDataGridViewDelegate, new object[] { info.Identifier, fileCount * 100 / pictureTotalCount });
                        
                    
                    }

                    // A failed download is only logged, and the loop continues with the next
                    // image.
                    if (!bGetImageSuceeded)
                    {
                        descriptionString = string.Format("保存失敗 {0:d}枚目 / {1:d}ページ目 画像URL:{2:s}",
                                                    i + 1, pageNum, href);
                        // 絵師さん検索ならそれを加える
                        if (info.SearchType == 2)
                        {
                            descriptionString = "[絵師:" + illustratorName + "] " + descriptionString;
                        }
                    
                        Loggers.DebugLog.Info(descriptionString);
                    }

                    

                    // ランダム時間スリープ（負荷が大きそう）
                    int millisecondsTimeout = random.Next(1000, maxRandomTime);
                    // Random.Next excludes the upper bound, so each pause between images lasts
                    // 1000 to 4999 ms.
                    Thread.Sleep(millisecondsTimeout);


                    // 中断指示がないかチェック
                    if (this.bThreadEnd)
                    {

                        // This break leaves only the image loop. The page summary is still posted,
                        // and unless this was the last page, the outer loop stops at its next flag
                        // check, which comes after the next login call.
                        break;
                    }
                }

                // ページ完了情報を出力
                descriptionString = string.Format("[{0:d}ページ目完了] [保存画像数:{1:d} / 画像総数:{2:d}]",
                                                    pageNum, fileCount, pictureTotalCount);
                // 絵師さん検索ならそれを加える
                if (info.SearchType == 2)
                {
                    descriptionString = "[絵師:" + illustratorName + "] " + descriptionString;
                }

                if (this.IsHandleCreated)
                {
                    // The summary replaces the last per-image detail text for the row.
                    this.BeginInvoke(this.setDetailToDataGridViewDelegate, new object[] { info.Identifier, descriptionString });

                }

                // The page number advances even when the loop is about to end, since the last-page
                // test runs afterwards.
                pageNum++;

            } while (!bLastPage);

        }

        /// <summary>
        /// フォーム閉じる時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchForm_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// ワーカースレッドの終了
        /// </summary>
        private void EndThread()
        {
            // Set before joining so the worker sees it at its next check; being volatile, the
            // write is visible to the worker without a lock.
            this.bThreadEnd = true;

            if (this.thread != null)
            {
                // Blocks the UI thread until the worker reaches a check, which can be after a page
                // request or after one image download and its pause. Updates the worker has posted
                // run after this handler returns.
                this.thread.Join();
                this.thread = null;
            }

        }

        /// <summary>
        /// ラジオボタンのチェック状態変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Only the button label changes; the search type used when adding is read from
            // radioButtonKeyword at click time.
            if (sender.Equals(this.radioButtonKeyword))
            {
                this.buttonAddSearchWord.Text = "検索キーワード追加";
            }
            else if (sender.Equals(this.radioButtonTag))
            {
                this.buttonAddSearchWord.Text = "検索タグ追加";
            }
        }

        /// <summary>
        /// 汎用ボタンの押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Click(object sender, EventArgs e)
        {
            // One handler serves five buttons and tells them apart by sender.
            if (sender.Equals(this.buttonSelectFolder))
            {
                
                StoringFolderForm storingFolderForm = new StoringFolderForm();
                storingFolderForm.Owner = this;
                // The dialog opens with the current folder, and the stored value changes only on
                // OK.
                storingFolderForm.FolderPath = DataManager.GetInstance().FolderPath;
                DialogResult result = storingFolderForm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // 保存先を設定
                    DataManager.GetInstance().FolderPath = storingFolderForm.FolderPath;
                   
                }

                
            }
            else if (sender.Equals(this.buttonOpenFolder))
            {
                try
                {
                    // Opens the folder through the shell; a missing or empty path throws, and the
                    // exception is ignored.
                    Process.Start(DataManager.GetInstance().FolderPath);
                }
                catch (Exception)
                {
                	
                }
            }
            else if (sender.Equals(this.buttonAccountSetting))
            {
                // Same account dialog as in the start handler, but here cancelling just leaves the
                // settings unchanged, and empty values are accepted.
                AccountForm accountForm = new AccountForm();
                accountForm.Owner = this;
                accountForm.MailAddress = DataManager.GetInstance().MailAddress;
                accountForm.Password = DataManager.GetInstance().Password;
                DialogResult result = accountForm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // アカウント設定
                    DataManager.GetInstance().MailAddress = accountForm.MailAddress;
                    DataManager.GetInstance().Password = accountForm.Password;

                }
            }
            else if (sender.Equals(this.buttonDemand))
            {
                // 不具合・要望メールフォームを開く
                MailForm mailForm = new MailForm();
                // The application name is passed to the mail form before it is shown modally.
                mailForm.AppName = "ニコニコ静画保存くん(仮)";
                mailForm.Owner = this;
                mailForm.ShowDialog();
                
            }
            else if (sender.Equals(this.buttonHomepage))
            {
                try
                {
                    Process.Start("http://homepage.example/seiga-tool/");
                }
                catch (Exception)
                {
                    // ここで詳細を表示すると、VistaやWin7系ではExceptionが発生しOSレベルでバグレポートされるので何もしない。
                }
            }
        }

        /// <summary>
        /// データグリットビューの項目ダブルクリック時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative RowIndex means the column header, which has no bound item.
            if (e.RowIndex >= 0)
            {
                SearchInfo info = (SearchInfo)this.dataGridView1.Rows[e.RowIndex].DataBoundItem;

                try
                {
                    // FolderPath stays empty until the worker posts it, so rows not yet processed
                    // open nothing.
                    if (!string.IsNullOrEmpty(info.FolderPath))
                    {
                        Process.Start(info.FolderPath);
                    }
                }
                catch (Exception)
                {
                	
                }
                
            }
        }

        private void contextMenuStrip1_Click(object sender, EventArgs e)
        {
            // Reuses the delete handler, which ignores its sender and event arguments, so passing
            // nulls is fine.
            this.buttonDeleteSearchWord_Click(null, null);
        }

        private void dataGridView1_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            // The menu is offered only when rows are selected, since its one item deletes the
            // selection.
            if (this.dataGridView1.SelectedRows.Count > 0)
            {
                e.ContextMenuStrip = this.contextMenuStrip1;
            }
        }

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns timer1 and contextMenuStrip1.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchForm));
            this.textBoxSearchWord = new System.Windows.Forms.TextBox();
            this.buttonAddSearchWord = new System.Windows.Forms.Button();
            this.buttonStopSearch = new System.Windows.Forms.Button();
            this.buttonStartSearch = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.buttonDeleteList = new System.Windows.Forms.Button();
            this.radioButtonKeyword = new System.Windows.Forms.RadioButton();
            this.radioButtonTag = new System.Windows.Forms.RadioButton();
            this.textBoxIllustratorID = new System.Windows.Forms.TextBox();
            this.buttonAddIllustratorID = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonOpenFolder = new System.Windows.Forms.Button();
            this.buttonSelectFolder = new System.Windows.Forms.Button();
            this.buttonAccountSetting = new System.Windows.Forms.Button();
            this.dataGridView1 = new CustomDataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonDemand = new System.Windows.Forms.Button();
            this.buttonHomepage = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxSearchWord
            // 
            this.textBoxSearchWord.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSearchWord.Location = new System.Drawing.Point(139, 14);
            this.textBoxSearchWord.Name = "textBoxSearchWord";
            this.textBoxSearchWord.Size = new System.Drawing.Size(343, 19);
            this.textBoxSearchWord.TabIndex = 0;
            // 
            // buttonAddSearchWord
            // 
            this.buttonAddSearchWord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddSearchWord.Location = new System.Drawing.Point(488, 12);
            this.buttonAddSearchWord.Name = "buttonAddSearchWord";
            this.buttonAddSearchWord.Size = new System.Drawing.Size(140, 23);
            this.buttonAddSearchWord.TabIndex = 1;
            this.buttonAddSearchWord.Text = "検索キーワード・タグ追加";
            this.buttonAddSearchWord.UseVisualStyleBackColor = true;
            this.buttonAddSearchWord.Click += new System.EventHandler(this.buttonAddSearchWord_Click);
            // 
            // buttonStopSearch
            // 
            this.buttonStopSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStopSearch.Location = new System.Drawing.Point(536, 407);
            this.buttonStopSearch.Name = "buttonStopSearch";
            this.buttonStopSearch.Size = new System.Drawing.Size(92, 23);
            this.buttonStopSearch.TabIndex = 7;
            this.buttonStopSearch.Text = "保存停止";
            this.buttonStopSearch.UseVisualStyleBackColor = true;
            this.buttonStopSearch.Click += new System.EventHandler(this.buttonStopSearch_Click);
            // 
            // buttonStartSearch
            // 
            this.buttonStartSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStartSearch.Location = new System.Drawing.Point(438, 407);
            this.buttonStartSearch.Name = "buttonStartSearch";
            this.buttonStartSearch.Size = new System.Drawing.Size(92, 23);
            this.buttonStartSearch.TabIndex = 6;
            this.buttonStartSearch.Text = "保存開始";
            this.buttonStartSearch.UseVisualStyleBackColor = true;
            this.buttonStartSearch.Click += new System.EventHandler(this.buttonStartSearch_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            // 
            // buttonDeleteList
            // 
            this.buttonDeleteList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDeleteList.Location = new System.Drawing.Point(12, 360);
            this.buttonDeleteList.Name = "buttonDeleteList";
            this.buttonDeleteList.Size = new System.Drawing.Size(92, 23);
            this.buttonDeleteList.TabIndex = 11;
            this.buttonDeleteList.Text = "選択項目削除";
            this.buttonDeleteList.UseVisualStyleBackColor = true;
            this.buttonDeleteList.Click += new System.EventHandler(this.buttonDeleteSearchWord_Click);
            // 
            // radioButtonKeyword
            // 
            this.radioButtonKeyword.AutoSize = true;
            this.radioButtonKeyword.Checked = true;
            this.radioButtonKeyword.Location = new System.Drawing.Point(16, 15);
            this.radioButtonKeyword.Name = "radioButtonKeyword";
            this.radioButtonKeyword.Size = new System.Drawing.Size(71, 16);
            this.radioButtonKeyword.TabIndex = 12;
            this.radioButtonKeyword.TabStop = true;
            this.radioButtonKeyword.Text = "キーワード";
            this.radioButtonKeyword.UseVisualStyleBackColor = true;
            this.radioButtonKeyword.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonTag
            // 
            this.radioButtonTag.AutoSize = true;
            this.radioButtonTag.Location = new System.Drawing.Point(93, 15);
            this.radioButtonTag.Name = "radioButtonTag";
            this.radioButtonTag.Size = new System.Drawing.Size(40, 16);
            this.radioButtonTag.TabIndex = 13;
            this.radioButtonTag.Text = "タグ";
            this.radioButtonTag.UseVisualStyleBackColor = true;
            this.radioButtonTag.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // textBoxIllustratorID
            // 
            this.textBoxIllustratorID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxIllustratorID.Location = new System.Drawing.Point(168, 39);
            this.textBoxIllustratorID.Name = "textBoxIllustratorID";
            this.textBoxIllustratorID.Size = new System.Drawing.Size(314, 19);
            this.textBoxIllustratorID.TabIndex = 14;
            // 
            // buttonAddIllustratorID
            // 
            this.buttonAddIllustratorID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddIllustratorID.Location = new System.Drawing.Point(488, 37);
            this.buttonAddIllustratorID.Name = "buttonAddIllustratorID";
            this.buttonAddIllustratorID.Size = new System.Drawing.Size(92, 23);
            this.buttonAddIllustratorID.TabIndex = 15;
            this.buttonAddIllustratorID.Text = "絵師ID追加";
            this.buttonAddIllustratorID.UseVisualStyleBackColor = true;
            this.buttonAddIllustratorID.Click += new System.EventHandler(this.buttonAddIllustratorID_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(148, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "絵師検索 ID(6～8桁の数字):";
            // 
            // buttonOpenFolder
            // 
            this.buttonOpenFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOpenFolder.Location = new System.Drawing.Point(180, 360);
            this.buttonOpenFolder.Name = "buttonOpenFolder";
            this.buttonOpenFolder.Size = new System.Drawing.Size(76, 23);
            this.buttonOpenFolder.TabIndex = 17;
            this.buttonOpenFolder.Text = "フォルダ開く";
            this.buttonOpenFolder.UseVisualStyleBackColor = true;
            this.buttonOpenFolder.Click += new System.EventHandler(this.button_Click);
            // 
            // buttonSelectFolder
            // 
            this.buttonSelectFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSelectFolder.Location = new System.Drawing.Point(262, 360);
            this.buttonSelectFolder.Name = "buttonSelectFolder";
            this.buttonSelectFolder.Size = new System.Drawing.Size(81, 23);
            this.buttonSelectFolder.TabIndex = 18;
            this.buttonSelectFolder.Text = "フォルダ選択";
            this.buttonSelectFolder.UseVisualStyleBackColor = true;
            this.buttonSelectFolder.Click += new System.EventHandler(this.button_Click);
            // 
            // buttonAccountSetting
            // 
            this.buttonAccountSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAccountSetting.Location = new System.Drawing.Point(12, 407);
            this.buttonAccountSetting.Name = "buttonAccountSetting";
            this.buttonAccountSetting.Size = new System.Drawing.Size(88, 23);
            this.buttonAccountSetting.TabIndex = 19;
            this.buttonAccountSetting.Text = "アカウント設定";
            this.buttonAccountSetting.UseVisualStyleBackColor = true;
            this.buttonAccountSetting.Click += new System.EventHandler(this.button_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(12, 64);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(616, 290);
            this.dataGridView1.TabIndex = 5;
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.RowContextMenuStripNeeded += new System.Windows.Forms.DataGridViewRowContextMenuStripNeededEventHandler(this.dataGridView1_RowContextMenuStripNeeded);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(101, 26);
            this.contextMenuStrip1.Click += new System.EventHandler(this.contextMenuStrip1_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.deleteToolStripMenuItem.Text = "削除";
            // 
            // buttonDemand
            // 
            this.buttonDemand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDemand.Location = new System.Drawing.Point(106, 407);
            this.buttonDemand.Name = "buttonDemand";
            this.buttonDemand.Size = new System.Drawing.Size(84, 23);
            this.buttonDemand.TabIndex = 20;
            this.buttonDemand.Text = "不具合・要望";
            this.buttonDemand.UseVisualStyleBackColor = true;
            this.buttonDemand.Click += new System.EventHandler(this.button_Click);
            // 
            // buttonHomepage
            // 
            this.buttonHomepage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonHomepage.Location = new System.Drawing.Point(196, 407);
            this.buttonHomepage.Name = "buttonHomepage";
            this.buttonHomepage.Size = new System.Drawing.Size(75, 23);
            this.buttonHomepage.TabIndex = 21;
            this.buttonHomepage.Text = "公式ページ";
            this.buttonHomepage.UseVisualStyleBackColor = true;
            this.buttonHomepage.Click += new System.EventHandler(this.button_Click);
            // 
            // SearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 442);
            this.Controls.Add(this.buttonHomepage);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonDemand);
            this.Controls.Add(this.buttonAccountSetting);
            this.Controls.Add(this.buttonOpenFolder);
            this.Controls.Add(this.buttonAddIllustratorID);
            this.Controls.Add(this.textBoxIllustratorID);
            this.Controls.Add(this.buttonSelectFolder);
            this.Controls.Add(this.radioButtonTag);
            this.Controls.Add(this.radioButtonKeyword);
            this.Controls.Add(this.buttonStopSearch);
            this.Controls.Add(this.buttonStartSearch);
            this.Controls.Add(this.buttonDeleteList);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.buttonAddSearchWord);
            this.Controls.Add(this.textBoxSearchWord);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SearchForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ニコニコ静画保存くん(仮)";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SearchForm_FormClosed);
            this.Load += new System.EventHandler(this.SearchForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Designer-created controls; they stay null until InitializeComponent runs in the
        /// constructor.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxSearchWord;
        private System.Windows.Forms.Button buttonAddSearchWord;
        /// <summary>
        /// CustomDataGridView provides the BackImage property set in InitDataGridView.
        /// </summary>
        private CustomDataGridView dataGridView1;
        private System.Windows.Forms.Button buttonStartSearch;
        private System.Windows.Forms.Button buttonStopSearch;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button buttonDeleteList;
        private System.Windows.Forms.RadioButton radioButtonKeyword;
        private System.Windows.Forms.RadioButton radioButtonTag;
        private System.Windows.Forms.TextBox textBoxIllustratorID;
        private System.Windows.Forms.Button buttonAddIllustratorID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonOpenFolder;
        private System.Windows.Forms.Button buttonSelectFolder;
        private System.Windows.Forms.Button buttonAccountSetting;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.Button buttonDemand;
        private System.Windows.Forms.Button buttonHomepage;
    }
}
