using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// テスト共通: 非公開メンバーの読み書きと、設定ファイルの準備
internal static class Ui
{
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static T Get<T>(object target, string name)
    {
        Type type = target as Type ?? target.GetType();
        FieldInfo field = type.GetField(name, Any);
        return (T)field.GetValue(target is Type ? null : target);
    }

    public static object Call(object target, string name, params object[] args)
    {
        return target.GetType().GetMethod(name, Any).Invoke(target, args);
    }

    // 設定ファイルを消して既定値から始める
    public static User.Settings FreshSettings()
    {
        File.Delete(AppHost.Store.GetFilePath());
        AppHost.Store.Load();
        return AppHost.Store.GetSettings();
    }

    // cond が成り立つまでメッセージを処理しながら待つ
    public static void WaitFor(Func<bool> cond)
    {
        DateTime limit = DateTime.Now.AddSeconds(20);
        while (!cond())
        {
            Assert.True(DateTime.Now < limit, "timed out");
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }
}
