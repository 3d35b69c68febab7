/*
 * Holds application-wide state; the settings store and the shared chart browser are built in the
 * static constructor, before Main starts the main form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Json;
using static User.Settings;

internal sealed class AppHost
{
    #region Fieldメソッド
    public static SettingsStore Store;
    public static List<string> SelectedCodes;
    public static BrowserForm BrowserHost;
    private static EventHandler OnHotKey;
    #endregion

    #region コンストラクタ
    static AppHost()
    {
        // The settings file sits beside the executable and is named after the assembly; for
        // example, an assembly named App uses App.settings.xml.
        AppHost.Store = new SettingsStore(Path.Combine(Application.StartupPath, Assembly.GetExecutingAssembly().GetName().Name + ".settings.xml"));
        AppHost.BrowserHost = new BrowserForm();
    }
    #endregion

    #region Mainメソッド
    [STAThread]
    static void Main()
    {
        Application.Run(new MainForm());
    }
    #endregion

    #region チャート表示
    // SelectedCodes の最初のコードのチャートを表示する
    public void ShowChart()
    {
        // SelectedCodes must be non-null and hold at least one code, and only the first code is
        // charted.
        AppHost.BrowserHost.ShowChart(AppHost.SelectedCodes[0]);
    }
    #endregion
}
