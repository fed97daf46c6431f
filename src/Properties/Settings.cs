/*
 * The user-scoped settings that DataManager loads and saves by name.
 */
using System.Configuration;

namespace niconicoSeigaGetter.Properties
{
    /// <summary>
    /// Each property is a user-scoped value that ApplicationSettingsBase keeps in the user's
    /// configuration file. The indexer key string must match the property name exactly, because
    /// that name is the stored key. Values are written back only when the settings are saved.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so its indexer can be used from several threads, and
        /// Default always returns this one shared object.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string MailAddress
        {
            // When nothing is stored yet, the DefaultSettingValue string is converted to the
            // property type, so a new user starts with an empty string.
            get { return ((string)(this["MailAddress"])); }
            set { this["MailAddress"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string Password
        {
            get { return ((string)(this["Password"])); }
            set { this["Password"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string FolderPath
        {
            get { return ((string)(this["FolderPath"])); }
            set { this["FolderPath"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("0")]
        public int PeriodIndex
        {
            // The default "0" is converted to the int 0, which is what makes this cast from object
            // succeed.
            get { return ((int)(this["PeriodIndex"])); }
            set { this["PeriodIndex"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool CreationEnabled
        {
            // "True" converts to true, so this flag and every flag below it start out enabled for
            // a new user.
            get { return ((bool)(this["CreationEnabled"])); }
            set { this["CreationEnabled"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool FanArtEnabled
        {
            get { return ((bool)(this["FanArtEnabled"])); }
            set { this["FanArtEnabled"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool HallOfFameEnabled
        {
            get { return ((bool)(this["HallOfFameEnabled"])); }
            set { this["HallOfFameEnabled"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool IsMinimumStore
        {
            // Like the other flags, this is read and written only through its name; renaming the
            // property changes the stored key.
            get { return ((bool)(this["IsMinimumStore"])); }
            set { this["IsMinimumStore"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool IsSameFolderStore
        {
            get { return ((bool)(this["IsSameFolderStore"])); }
            set { this["IsSameFolderStore"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool IsNotStoredStore
        {
            get { return ((bool)(this["IsNotStoredStore"])); }
            set { this["IsNotStoredStore"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool StoreByIllustrator
        {
            get { return ((bool)(this["StoreByIllustrator"])); }
            set { this["StoreByIllustrator"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool StoreByRanking
        {
            get { return ((bool)(this["StoreByRanking"])); }
            set { this["StoreByRanking"] = value; }
        }
    }
}
