/*
 * Main quote window. The constructor creates a work directory, loads the saved settings and builds
 * the controls. It then applies each stored setting to both a checked menu item and the live
 * value, and restores the tabs, the grid column widths and the last selected tab. Update timing
 * and cancellation live in static fields shared with other members, and WndProc turns a minimize
 * into hiding the window, stopping updates when background updating is off.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Windows.Forms;
using static User.Settings;

public sealed partial class MainForm : Form
{
    #region private変数
    private IContainer components = null;

    private MenuStrip menuStrip1;
    private ToolStripMenuItem toolStripMenuItem1;
    private StatusStrip statusStrip1;
    private ToolStrip toolStrip1;
    private ToolStripButton toolStripButton1;
    private ToolStripButton toolStripButton2;
    private ToolStripButton toolStripButton3;
    private ToolStripButton toolStripButton4;
    private ToolStripButton toolStripButton5;
    private QuoteTabControl tabControl1;
    private TabPage tabPage1;
    private DataGridView dataGridView1;
    private NotifyIcon notifyIcon1;
    private ToolStripMenuItem toolStripMenuItem2;
    private ToolStripStatusLabel toolStripStatusLabel1;
    private ToolStripMenuItem toolStripMenuItem3;
    private ToolStripMenuItem interval10MenuItem;
    private ToolStripMenuItem interval30MenuItem;
    private ToolStripMenuItem interval60MenuItem;
    private ToolStripMenuItem toolStripMenuItem4;
    private ToolStripMenuItem showTaskbarMenuItem;
    private ToolStripMenuItem hideTaskbarMenuItem;
    private ContextMenuStrip contextMenuStrip1;
    private ContextMenuStrip contextMenuStrip2;
    private ToolStripMenuItem toolStripMenuItem5;
    private ToolStripMenuItem toolStripMenuItem6;
    private ToolStripMenuItem toolStripMenuItem7;
    private ToolStripMenuItem connect2MenuItem;
    private ToolStripMenuItem connect4MenuItem;
    private ToolStripMenuItem connect8MenuItem;
    private ToolStripMenuItem connect16MenuItem;
    private ToolStripMenuItem toolStripMenuItem8;
    private ToolStripMenuItem toolStripMenuItem9;
    private ToolStripMenuItem toolStripMenuItem10;
    private ToolStripMenuItem opacity30MenuItem;
    private ToolStripMenuItem opacity50MenuItem;
    private ToolStripMenuItem opacity70MenuItem;
    private ToolStripMenuItem opacity90MenuItem;
    private ToolStripMenuItem opacity100MenuItem;
    private ToolStripMenuItem topMostMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem toolStripMenuItem11;
    private ToolStripMenuItem toolStripMenuItem12;
    private ToolStripMenuItem toolStripMenuItem13;
    private ToolStripMenuItem toolStripMenuItem14;
    private ToolStripMenuItem toolStripMenuItem15;
    private ToolStripMenuItem toolStripMenuItem16;
    private ToolStripMenuItem toolStripMenuItem17;
    private ToolStripMenuItem toolStripMenuItem18;
    private ToolStripMenuItem toolStripMenuItem19;
    private ToolStripMenuItem toolStripMenuItem20;
    private ToolStripMenuItem interval5MenuItem;
    private ToolStripMenuItem toolStripMenuItem21;
    private ToolStripMenuItem backgroundMenuItem;
    private ToolStripMenuItem toolStripMenuItem22;
    private ToolStripButton toolStripButton6;
    private ToolStripMenuItem toolStripMenuItem23;
    private ToolStripMenuItem toolStripMenuItem24;
    private ToolStripMenuItem toolStripMenuItem25;
    private TabPage tabPage2;

    private HotKeyRegistration hotKey;
    private DataProvider dataProvider;

    private Stopwatch stopWatch = new Stopwatch();

    // 証券コードと市場Code
    private string codes = string.Empty;
    private string markets = string.Empty;

    /// <summary>
    /// These timers, the updating flag and both cancellation sources are static, so every MainForm
    /// instance shares one update cycle.
    /// </summary>
    private static System.Timers.Timer updateTimer = new System.Timers.Timer();
    private static System.Timers.Timer subTimer = new System.Timers.Timer();
    /// <summary>
    /// WndProc reads this flag to decide whether a running update must be stopped on minimize.
    /// </summary>
    private static bool updating = false;
    private static CancellationTokenSource cancelSource = new CancellationTokenSource();
    private static CancellationTokenSource indexCancelSource = new CancellationTokenSource();
    #endregion

    #region コンストラクタ
    public MainForm()
    {
        // 作業用ディレクトリの作成
        Directory.CreateDirectory(Path.Combine(Application.StartupPath, ResourceText.sx(-2055062812)));

        // 設定の読み込み
        AppHost.Store.Load();

        // AppHost.Store.Load must run first, because every later GetSettings call reads what it
        // loaded.
        bool showTask = AppHost.Store.GetSettings().ShowTask;
        // ShowInTaskbar is set before InitializeComponent, while the menu check marks wait until
        // the menu items exist.
        this.ShowInTaskbar = showTask;

        this.InitializeComponent();

        this.showTaskbarMenuItem.Checked = showTask;
        this.hideTaskbarMenuItem.Checked = !showTask;

        // 更新間隔
        switch (AppHost.Store.GetSettings().Timer)
        {
            // Settings store seconds but the timer takes milliseconds, so 5 becomes 5000.
            case 5:
                this.interval5MenuItem.Checked = true;
                updateTimer.Interval = 5000d;
                break;
            case 10:
                this.interval10MenuItem.Checked = true;
                updateTimer.Interval = 10000d;
                break;
            case 30:
                this.interval30MenuItem.Checked = true;
                updateTimer.Interval = 30000d;
                break;
            // Any value other than 5, 10 or 30 falls back to 60 seconds; for example, a stored 20
            // gives 60000 ms and checks the 60 item.
            default:
                this.interval60MenuItem.Checked = true;
                updateTimer.Interval = 60000d;
                break;
        }

        // 同時接続数
        switch (AppHost.Store.GetSettings().ConnectLimit)
        {
            case 4:
                this.connect4MenuItem.Checked = true;
                // ServicePointManager.DefaultConnectionLimit is process-wide and applies to
                // service points created after it is set.
                ServicePointManager.DefaultConnectionLimit = 4;
                break;
            case 8:
                this.connect8MenuItem.Checked = true;
                ServicePointManager.DefaultConnectionLimit = 8;
                break;
            case 16:
                this.connect16MenuItem.Checked = true;
                ServicePointManager.DefaultConnectionLimit = 16;
                break;
            // Values other than 4, 8 or 16 fall back to 2 connections.
            default:
                this.connect2MenuItem.Checked = true;
                ServicePointManager.DefaultConnectionLimit = 2;
                break;
        }

        // 不透明度
        switch (AppHost.Store.GetSettings().Opacity)
        {
            // Stored percentages become fractions, so 30 gives Opacity 0.3.
            case 30:
                this.opacity30MenuItem.Checked = true;
                this.Opacity = 0.3;
                break;
            case 50:
                this.opacity50MenuItem.Checked = true;
                this.Opacity = 0.5;
                break;
            case 70:
                this.opacity70MenuItem.Checked = true;
                this.Opacity = 0.7;
                break;
            case 90:
                this.opacity90MenuItem.Checked = true;
                this.Opacity = 0.9;
                break;
            // Values other than 30, 50, 70 or 90 give a fully opaque window.
            default:
                this.opacity100MenuItem.Checked = true;
                this.Opacity = 1d;
                break;
        }

        this.topMostMenuItem.Checked = AppHost.Store.GetSettings().TopMost;
        // The stored TopMost flag drives both the menu check mark and the window itself;
        // Background only sets a check mark, which WndProc reads later.
        this.TopMost = AppHost.Store.GetSettings().TopMost;
        this.backgroundMenuItem.Checked = AppHost.Store.GetSettings().Background;

        // Tabs and their grids must exist before the width loop below, which reads Controls[0] of
        // each tab page.
        this.LoadTabPages();
        this.SetupGrids();

        // 保存されている列幅を各タブのグリッドに反映
        for (int index = 0; index < this.tabControl1.TabCount; index++)
        {
            // Each tab page's first control must be a DataGridView, or this cast throws.
            DataGridView grid = (DataGridView)this.tabControl1.TabPages[index].Controls[0];

            // With no saved tab entries the designer widths stay; otherwise TabInf must hold at
            // least one entry per tab, since it is indexed by tab position.
            if (AppHost.Store.GetSettings().TabInf.Count > 0)
            {
                ColumeWidth widths = AppHost.Store.GetSettings().TabInf[index].ColumeW;

                // A code-column width of 0 marks an entry with no saved widths, so all 18 columns
                // keep their defaults; otherwise every column is set from the entry.
                if (widths.コード > 0)
                {
                    grid.Columns[ResourceText.sx(-2055062824)].Width = widths.コード;
                    grid.Columns[ResourceText.sx(-2055062835)].Width = widths.銘柄;
                    grid.Columns[ResourceText.sx(-2055062848)].Width = widths.市場;
                    grid.Columns[ResourceText.sx(-2055062853)].Width = widths.時刻;
                    grid.Columns[ResourceText.sx(-2055062866)].Width = widths.気配;
                    grid.Columns[ResourceText.sx(-2055062879)].Width = widths.現在値;
                    grid.Columns[ResourceText.sx(-2055062890)].Width = widths.前日比;
                    grid.Columns[ResourceText.sx(-2055062901)].Width = widths.始値;
                    grid.Columns[ResourceText.sx(-2055062914)].Width = widths.高値;
                    grid.Columns[ResourceText.sx(-2055062927)].Width = widths.安値;
                    grid.Columns[ResourceText.sx(-2055062940)].Width = widths.出来高;
                    grid.Columns[ResourceText.sx(-2055062951)].Width = widths.年初来高値;
                    grid.Columns[ResourceText.sx(-2055062966)].Width = widths.年初来安値;
                    grid.Columns[ResourceText.sx(-2055062981)].Width = widths.貸借取引申込日;
                    grid.Columns[ResourceText.sx(-2055063008)].Width = widths.融資残高;
                    grid.Columns[ResourceText.sx(-2055063017)].Width = widths.貸株残高;
                    grid.Columns[ResourceText.sx(-2055063034)].Width = widths.貸借倍率;
                    grid.Columns[ResourceText.sx(-2055063051)].Width = widths.逆日歩;
                }
            }
        }

        // The last tab is selected only after all grids are sized.
        this.tabControl1.SelectedIndex = AppHost.Store.GetSettings().LastTabIndex;
    }
    #endregion

    #region Disposeメソッド
    /// <summary>
    /// Releases the designer components container, then the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region オーバーライドメソッド
    /// <summary>
    /// Minimize requests never reach base.WndProc; the window is hidden instead, so it leaves the
    /// screen without entering a minimized state.
    /// </summary>
    protected override void WndProc(ref Message message)
    {
        const int WM_SYSCOMMAND = 0x0112;
        IntPtr SC_MINIMIZE = (IntPtr)0xF020;

        if (message.Msg == WM_SYSCOMMAND && message.WParam == SC_MINIMIZE)
        {
            // 最小化の代わりにフォームを隠す
            this.Visible = false;

            // バックグラウンド更新しない場合は更新を止める
            if (!this.backgroundMenuItem.Checked && updating)
            {
                // Runs only when background updating is unchecked and an update is running; the
                // timer stops first so no new Elapsed cycle starts, then StopUpdate runs.
                updateTimer.Stop();
                this.StopUpdate();
            }
            // Returning here skips the default handling that would minimize the window.
            return;
        }

        // Every other message, including other system commands, gets the default handling.
        base.WndProc(ref message);
    }
    #endregion
}
