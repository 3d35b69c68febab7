/*
 * Shared helpers for the UI tests. They read and call non-public members by reflection, reset the
 * settings file and the watch-list folder, answer the code-input dialog from a timer, start a
 * local stub server as the default proxy, and pump messages until a condition holds. Parallel runs
 * are turned off for the assembly because these helpers change process-wide state such as the
 * shared settings store and the default web proxy.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// テスト共通: 非公開メンバーの読み書きと、設定ファイルの準備
internal static class Ui
{
    /// <summary>
    /// Covers public and non-public, instance and static members, so one lookup finds any of them.
    /// </summary>
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static T Get<T>(object target, string name)
    {
        // A Type argument means a static field, read with a null target. Otherwise the object's
        // runtime type is searched. An unknown name leaves field null, so GetValue throws.
        Type type = target as Type ?? target.GetType();
        FieldInfo field = type.GetField(name, Any);
        return (T)field.GetValue(target is Type ? null : target);
    }

    public static object Call(object target, string name, params object[] args)
    {
        // GetMethod without parameter types throws AmbiguousMatchException when the name is
        // overloaded.
        return target.GetType().GetMethod(name, Any).Invoke(target, args);
    }

    // 設定ファイルを消して既定値から始める
    public static User.Settings FreshSettings()
    {
        File.Delete(AppHost.Store.GetFilePath());
        AppHost.Store.Load();
        return AppHost.Store.GetSettings();
    }

    // コードと逆日歩の幅のほかは 40
    public static User.Settings.ColumeWidth Widths(int code, int last)
    {
        // Boxed as object so every SetValue changes the same instance even if ColumeWidth is a
        // value type. The cast back then yields one holding all the 40s.
        object widths = new User.Settings.ColumeWidth();
        foreach (var property in typeof(User.Settings.ColumeWidth).GetProperties())
        {
            property.SetValue(widths, 40);
        }
        User.Settings.ColumeWidth result = (User.Settings.ColumeWidth)widths;
        result.コード = code;
        result.逆日歩 = last;
        return result;
    }

    // 設定と銘柄リストを消した窓
    public static MainForm FreshForm()
    {
        FreshSettings();
        string lists = Path.Combine(Application.StartupPath, ResourceText.sx(-2055062812));
        if (Directory.Exists(lists))
        {
            Directory.Delete(lists, true);
        }
        return new MainForm();
    }

    public static System.ComponentModel.BindingList<RealKabu.Kabu> List(MainForm form)
    {
        return (System.ComponentModel.BindingList<RealKabu.Kabu>)Call(form, "CurrentList");
    }

    // 次に開く銘柄入力に text を入れて OK を押す
    public static void Answer(string text)
    {
        // A WinForms timer ticks on the UI thread, so it fires while the dialog's modal loop pumps
        // messages. It stops after filling the first open InputDialog, so each call answers one
        // dialog.
        Timer timer = new Timer() { Interval = 100 };
        timer.Tick += (sender, e) =>
        {
            foreach (Form open in Application.OpenForms)
            {
                if (open is InputDialog)
                {
                    timer.Stop();
                    Get<TextBox>(open, "textBox1").Text = text;
                    Get<Button>(open, "button1").PerformClick();
                    return;
                }
            }
        };
        timer.Start();
    }

    // 一つのプロセスの中でスタンドインのサーバーを動かし、プロキシにする
    public static StubServer Server()
    {
        StubServer server = new StubServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stocks.tsv"), 0);
        server.Start();
        // Port is read after Start. From here on, every web request that uses the default proxy
        // goes to the stub.
        System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:" + server.Port);
        return server;
    }

    // cond が成り立つまでメッセージを処理しながら待つ
    public static void WaitFor(Func<bool> cond)
    {
        // Fails after 20 seconds. DoEvents lets timers, events and UI updates run between checks.
        DateTime limit = DateTime.Now.AddSeconds(20);
        while (!cond())
        {
            Assert.True(DateTime.Now < limit, "timed out");
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }
}
