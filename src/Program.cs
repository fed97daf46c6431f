/*
 * Entry point. It configures logging and visual styles, loads the saved settings, runs the search
 * window until it closes, and then saves the settings. SaveSetting is reached only if Run returns
 * normally.
 */
using System;
using System.Windows.Forms;

namespace niconicoSeigaGetter
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // ログ設定をApp.configから読み込む
            log4net.Config.XmlConfigurator.Configure();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            DataManager.GetInstance().LoadSetting();
            Application.Run(new SearchForm());
            DataManager.GetInstance().SaveSetting();
        }
    }
}
