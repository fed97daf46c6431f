/*
 * One row of the search list: the search word and its type, and the state, description, progress
 * and folder that the worker thread reports for it. Copies made by Clone keep the Identifier, by
 * which the form finds the row again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;

namespace niconicoSeigaGetter
{
    /// <summary>
    /// Grid columns bind to the read-only display properties Type and StateImage. Every setter
    /// stores its value and then raises PropertyChanged, which is how the grid refreshes.
    /// </summary>
    public class SearchInfo : INotifyPropertyChanged, ICloneable
    {
        /**
         * 最後に払い出した識別子
         */
        private static int lastIdentifier = 0;

        /**
         * 状態ごとの画像（一度だけ読み込み、全行で共有する）
         */
        private static readonly Image[] stateImages = { LoadStateImage(0), LoadStateImage(1), LoadStateImage(2), LoadStateImage(3) };

        private int state;
        private string description;
        private int progress;
        private string folderPath;

        /// <summary>
        /// Raised on whichever thread calls a setter. A copy made by Clone starts with no handlers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="searchWord">検索ワード</param>
        /// <param name="searchType">検索種別(0:キーワード 1:タグ 2:絵師ID)</param>
        public SearchInfo(string searchWord, int searchType)
        {
            // Interlocked keeps identifiers unique even when rows are created on several threads
            // at once; the first row gets 1, the next 2, and so on.
            this.Identifier = Interlocked.Increment(ref lastIdentifier);
            this.SearchWord = searchWord;
            this.SearchType = searchType;
            // Description and FolderPath start empty rather than null, and State starts at 0.
            this.description = "";
            this.progress = 0;
            this.folderPath = "";
            this.state = 0;
        }

        /// <summary>
        /// The private setters fix a row's identity and search once it has been created.
        /// </summary>
        public int Identifier { get; private set; }

        public string SearchWord { get; private set; }

        public int SearchType { get; private set; }

        /// <summary>
        /// 検索種別の表示名
        /// </summary>
        public string Type
        {
            get
            {
                switch (this.SearchType)
                {
                    case 0:
                        return "キーワード";
                    case 1:
                        return "タグ";
                    default:
                        // Every value other than 0 and 1 shows this label, including 2 and any
                        // out-of-range type.
                        return "絵師";
                }
            }
        }

        /// <summary>
        /// 状態(0:待機 1:保存中 2:完了 3:停止)
        /// </summary>
        public int State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
                OnPropertyChanged("State");
                // StateImage is derived from state, so it is announced too, letting a bound image
                // column repaint.
                OnPropertyChanged("StateImage");
            }
        }

        public Image StateImage
        {
            get
            {
                // Gives null for a state whose image file was not found. A state outside 0 to 3
                // throws IndexOutOfRangeException here.
                return stateImages[state];
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                // The event is raised even when the new value equals the old one.
                description = value;
                OnPropertyChanged("Description");
            }
        }

        public int Progress
        {
            get
            {
                return progress;
            }
            set
            {
                progress = value;
                OnPropertyChanged("Progress");
            }
        }

        public string FolderPath
        {
            get
            {
                return folderPath;
            }
            set
            {
                folderPath = value;
                OnPropertyChanged("FolderPath");
            }
        }

        /// <summary>
        /// 識別子を保ったままコピーを作る（ワーカースレッドへ渡す）
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field, including Identifier and the shared references
            // to the images.
            SearchInfo info = (SearchInfo)this.MemberwiseClone();
            // Clearing the event keeps the copy's setters from notifying the original row's
            // subscribers, such as the grid binding.
            info.PropertyChanged = null;
            return info;
        }

        /// <summary>
        /// 状態画像の読み込み（実行ファイルと同じフォルダのState0～State3）
        /// </summary>
        private static Image LoadStateImage(int state)
        {
            string filePath = Common.GetImageFilePath("State" + state);
            // When the lookup gives no path, that state has no image and StateImage returns null
            // for it.
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            // ファイルを掴んだままにしないようメモリに読み込む
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(filePath)));
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
