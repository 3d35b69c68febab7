/*
 * Hosts an embedded SilentBrowser that shows a chart page: ShowChart appends a code to a fixed
 * base address, navigates, and shows the window, while Dispose only hides the form.
 */
using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class BrowserForm : Form
{
    #region private変数
    private IContainer components = null;

    private SilentBrowser webBrowser1 = null;
    private string url = ResourceText.sx(-2055062536);
    #endregion

    #region コンストラクタ
    public BrowserForm()
    {
        InitializeComponent();

        this.webBrowser1.ScriptErrorsSuppressed = false;
        this.webBrowser1.ScrollBarsEnabled = false;
    }
    #endregion

    #region チャート表示
    // コードのチャートを表示する
    public void ShowChart(string code)
    {
        // The code is appended raw, with no encoding or separator, so the base address must
        // already end where the code belongs.
        this.webBrowser1.Navigate(this.url + code);
        this.Show();
    }
    #endregion

    #region Disposeメソッド
    protected override void Dispose(bool disposing)
    {
        this.Visible = false;
    }
    #endregion
}
