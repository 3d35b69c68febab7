/*
 * Puts a shell script named xdg-open first on PATH; the script appends each argument it gets to a
 * file. The test then clicks two link items in the row menu and checks the two addresses built
 * from the stock code.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class LinkTest
{
    // 行のメニューから銘柄のページを開く: コードを付けるものと XXXX を置き換えるもの (ジョブ 7)
    [Fact]
    public void LinkMenuOpensTheStockPage()
    {
        string bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        string opened = Path.Combine(bin, "opened");
        File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
        System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
        // The directory is put in front so that the script is found before any other xdg-open.
        Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));

        using (MainForm form = Ui.FreshForm())
        {
            Ui.List(form).Add(new RealKabu.Kabu { コード = "7203" });
            form.Show();
            ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(form, "contextMenuStrip1");
            Assert.Equal("stocks.finance.yahoo.co.jp", menu.Items[0].Text);
            menu.Items[0].PerformClick();
            menu.Items[4].PerformClick();
            // Each click starts a separate process, so the test waits until both lines have been
            // written.
            Ui.WaitFor(() => File.Exists(opened) && File.ReadAllLines(opened).Length == 2);
            // xdg-open は並んで走るので、書かれる順は決まらない
            string[] lines = File.ReadAllLines(opened);
            Array.Sort(lines, StringComparer.Ordinal);
            Assert.Equal(new[] { "http://stocks.finance.yahoo.co.jp/stocks/detail/?code=7203", "http://www.your-alert-service.com/shortselling/7203.html" }, lines);
        }
    }
}
