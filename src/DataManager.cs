/*
 * Holds the application's settings in one lazily created shared object: login details, the save
 * folder, a period index and checkbox flags for categories and folder layout. The constructor
 * fills defaults and creates a default folder under the user's Pictures folder. LoadSetting
 * overwrites every value from the application settings, and SaveSetting writes them back and
 * persists them, the password encrypted for the current user. Callers reach the object through
 * GetInstance, change properties, and must call SaveSetting for changes to outlast the process.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace niconicoSeigaGetter
{
    public class DataManager
    {
        /// <summary>
        /// Created on the first GetInstance call and reused for the rest of the process.
        /// </summary>
        private static DataManager instance;

        private string mailAddress;
        private string password;
        private string folderPath;

        public int PeriodIndex { get; set; }
        public bool CreationEnabled { get; set; }
        public bool FanArtEnabled { get; set; }
        public bool HallOfFameEnabled { get; set; }
        public bool IsMinimumStore { get; set; }
        public bool IsSameFolderStore { get; set; }
        public bool IsNotStoredStore { get; set; }
        public bool StoreByIllustrator { get; set; }
        public bool StoreByRanking { get; set; }

        /// <summary>
        /// Fixed in the constructor and used as the fallback whenever an empty folder path is
        /// assigned, loaded or saved.
        /// </summary>
        private readonly string DEFAULT_FOLDER_PATH;

        public string MailAddress
        {
            get
            {
                return mailAddress;
            }
            set
            {
                mailAddress = value;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        public string FolderPath
        {
            get
            {
                return folderPath;
            }
            // Assigning null or an empty string stores the default folder instead. Since
            // construction also starts from the default, the getter never returns an empty path.
            set
            {
                folderPath = value;
                if (string.IsNullOrEmpty(folderPath))
                {
                    folderPath = DEFAULT_FOLDER_PATH;
                }
            }
        }

        /// <summary>
        /// Login fields start empty and every flag starts true; these values hold only until
        /// LoadSetting replaces them.
        /// </summary>
        private DataManager()
        {
            // ここから設定項目
            mailAddress = "";
            password = "";

            // ピクチャフォルダ配下のニコニコ静画ダウンローダーフォルダ。
            DEFAULT_FOLDER_PATH = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + "\\niconicoSeigaGetter\\";

            // CreateDirectory does nothing if the folder already exists; any failure here
            // propagates out of the first GetInstance call.
            System.IO.Directory.CreateDirectory(DEFAULT_FOLDER_PATH);

            // 保存する際に参照するフォルダのパス
            folderPath = DEFAULT_FOLDER_PATH;

            // 定点取得する期間の設定
            PeriodIndex = 0;

            // 作品製作のチェックボックスの状態
            CreationEnabled = true;

            // Fun Artのチェックボックスの状態
            FanArtEnabled = true;

            // 殿堂入り作品製作のチェックボックスの状態
            HallOfFameEnabled = true;

            // 最小化状態で保存()のチェックボックスの状態
            IsMinimumStore = true;

            // 保存時の作成フォルダの形式(同じフォルダ)のチェックボックスの状態
            IsSameFolderStore = true;

            // 保存時の作成フォルダの形式(新規作品のみ)のチェックボックスの状態
            IsNotStoredStore = true;

            // 保存時の作成フォルダの形式(イラストレーター毎）のチェックボックスの状態
            StoreByIllustrator = true;

            // 保存時の作成フォルダの形式(ランキング毎）のチェックボックスの状態
            StoreByRanking = true;
        }


        /// <summary>
        /// The constructor, and so the default folder creation, runs only on the first call.
        /// </summary>
        public static DataManager GetInstance()
        {
            if (instance == null)
            {
                instance = new DataManager();
            }
            return instance;
        }


        /// <summary>
        /// 設定項目読み込み
        /// </summary>
        public void LoadSetting()
        {
            // Each stored value is cast to its expected type, so a setting stored as a different
            // type throws InvalidCastException, and an unknown setting name throws from the
            // settings lookup.
            this.MailAddress = (string)Properties.Settings.Default["MailAddress"];
            this.Password = (string)Properties.Settings.Default["Password"];
            // 暗号化して保存したパスワードを復号する
            try
            {
                this.Password = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(this.Password), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception e) when (e is FormatException || e is CryptographicException)
            {
                // 暗号化していない以前の設定の値はそのまま使う
            }

            this.FolderPath = (string)Properties.Settings.Default["FolderPath"];

            if (string.IsNullOrEmpty(this.FolderPath))
            {
                this.FolderPath = DEFAULT_FOLDER_PATH;
            }

            this.PeriodIndex = (int)Properties.Settings.Default["PeriodIndex"];
            this.CreationEnabled = (bool)Properties.Settings.Default["CreationEnabled"];
            this.FanArtEnabled = (bool)Properties.Settings.Default["FanArtEnabled"];
            this.HallOfFameEnabled = (bool)Properties.Settings.Default["HallOfFameEnabled"];
            this.IsMinimumStore = (bool)Properties.Settings.Default["IsMinimumStore"];
            this.IsSameFolderStore = (bool)Properties.Settings.Default["IsSameFolderStore"];
            this.IsNotStoredStore = (bool)Properties.Settings.Default["IsNotStoredStore"];
            this.StoreByIllustrator = (bool)Properties.Settings.Default["StoreByIllustrator"];
            this.StoreByRanking = (bool)Properties.Settings.Default["StoreByRanking"];
        }

        /// <summary>
        /// 設定項目書き込み
        /// </summary>
        public void SaveSetting()
        {
            // 設定の保存
            Properties.Settings.Default["MailAddress"] = this.MailAddress;
            // パスワードは現在のユーザーだけが復号できるように暗号化して保存する
            Properties.Settings.Default["Password"] = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(this.Password), null, DataProtectionScope.CurrentUser));
            Properties.Settings.Default["FolderPath"] = this.FolderPath;
            // The stored value is read back after assignment, so an empty path is replaced by the
            // default before anything is persisted.
            if (string.IsNullOrEmpty((string)Properties.Settings.Default["FolderPath"]))
            {
                Properties.Settings.Default["FolderPath"] = this.DEFAULT_FOLDER_PATH;
            }
            Properties.Settings.Default["PeriodIndex"] = this.PeriodIndex;
            Properties.Settings.Default["CreationEnabled"] = this.CreationEnabled;
            Properties.Settings.Default["FanArtEnabled"] = this.FanArtEnabled;
            Properties.Settings.Default["HallOfFameEnabled"] = this.HallOfFameEnabled;
            Properties.Settings.Default["IsMinimumStore"] = this.IsMinimumStore;
            Properties.Settings.Default["IsSameFolderStore"] = this.IsSameFolderStore;
            Properties.Settings.Default["IsNotStoredStore"] = this.IsNotStoredStore;
            Properties.Settings.Default["StoreByIllustrator"] = this.StoreByIllustrator;
            Properties.Settings.Default["StoreByRanking"] = this.StoreByRanking;

            // The assignments above change only the in-memory settings object; this call persists
            // them so LoadSetting sees them on the next run.
            Properties.Settings.Default.Save();
        }
    }
}
