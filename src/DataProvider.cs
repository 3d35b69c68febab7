/*
 * Searches the disclosures for a date typed into the window and shows them in a grid. The search
 * button builds the first-page URL and LoadPage downloads it. ParsePage then passes the stream to
 * GetPageData, which appends rows to resultTable and reads the total page count.
 * LoadRemainingPages then fetches pages 2 through that count in parallel, each parsed through the
 * same GetPageData under a lock on resultTable. When all of them finish, the UI thread re-enables
 * the controls and rebinds the grid to a copy of resultTable sorted by code. A right-click on a
 * row with a code collects the selected codes into AppHost.SelectedCodes and shows the chart menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Net;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.VisualBasic;

/// <summary>
/// その日の適時開示を検索する窓
/// </summary>
public sealed class DataProvider : Form
{
    #region private属性
    /// <summary>
    /// Rows gathered from every page. It is a Clone of dtKabu, so it has the same five columns but
    /// its own rows, and it is also the lock object GetPageData holds while parsing.
    /// </summary>
    private DataTable resultTable;
    /// <summary>
    /// Defines the five columns and is bound to the grid at construction. After a search the grid
    /// is rebound to a sorted copy of resultTable instead.
    /// </summary>
    private DataTable dtKabu = new DataTable();
    /// <summary>
    /// The text "date_str" is replaced by the URL-encoded date from dateBox in searchButton_Click.
    /// </summary>
    private readonly string firstPageUrl = "http://mini.kabutan.jp/?date=date_str";
    /// <summary>
    /// Gets the same "date_str" replacement; LoadRemainingPages appends "&amp;page=N" to it for
    /// each page from 2 up.
    /// </summary>
    private readonly string searchPageUrl = "http://mini.kabutan.jp/search/search.php?date=date_str";
    private IContainer components;
    private TextBox dateBox;
    private Button searchButton;
    private SplitContainer splitContainer1;
    private SplitContainer splitContainer2;
    private DataGridView tdnetGridView;
    private StatusStrip statusStrip1;
    private ToolStripStatusLabel statusLabel;
    #endregion
    private ContextMenuStrip cmsTdChangePrice;
    private ToolStripMenuItem chartMenuItem;
    /// <summary>
    /// The URL last built. searchButton_Click sets it on the UI thread and LoadRemainingPages
    /// overwrites it on a worker thread.
    /// </summary>
    private string query;
    /// <summary>
    /// Page count read from a result page by GetPageData. Zero leaves only the first page loaded,
    /// because a loop from 2 to 1 runs no iterations.
    /// </summary>
    private int totalPages;

    public DataProvider()
    {
        InitializeComponent();

        // A saved width and height of zero keep the designer size; if either is nonzero, the saved
        // size is applied.
        if ((AppHost.Store.GetSettings().SubSize.W != 0) ||
            (AppHost.Store.GetSettings().SubSize.H != 0))
            this.Size = new System.Drawing.Size(AppHost.Store.GetSettings().SubSize.W, AppHost.Store.GetSettings().SubSize.H);

        //テーブルのインスタンスを作成
        DataColumn dcCode = new DataColumn();           //コードカラム
        dcCode.DefaultValue = string.Empty;             //デフォルト値を設定
        dcCode.ColumnName = "コード";                   //カラムの名前
        dcCode.DataType = typeof(string);               //データ型を設定
        dcCode.Unique = false;                          //ユニークを設定しない
        dtKabu.Columns.Add(dcCode);                     //テーブルにカラムを加える

        DataColumn dcItem = new DataColumn();           //銘柄カラム
        dcItem.DefaultValue = string.Empty;             //デフォルト値を設定
        dcItem.ColumnName = "銘柄";                     //カラムの名前
        dcItem.DataType = typeof(string);               //データ型を設定
        dcItem.Unique = false;                          //ユニークを設定しない
        dtKabu.Columns.Add(dcItem);                     //テーブルにカラムを加える

        DataColumn dcTime = new DataColumn();           //時間カラム
        dcTime.DefaultValue = string.Empty;             //デフォルト値を設定
        dcTime.ColumnName = "時間";                     //カラムの名前
        dcTime.DataType = typeof(string);               //データ型を設定
        dcTime.Unique = false;                          //ユニークを設定しない
        dtKabu.Columns.Add(dcTime);                     //テーブルにカラムを加える

        DataColumn dcPrice = new DataColumn();          //株価カラム
        dcPrice.DefaultValue = 0;                       //デフォルト値を設定
        dcPrice.ColumnName = "株価";                    //カラムの名前
        dcPrice.DataType = typeof(decimal);             //データ型を設定
        dcPrice.Unique = false;                         //ユニークを設定しない
        dtKabu.Columns.Add(dcPrice);                    //テーブルにカラムを加える

        DataColumn dcPricePr = new DataColumn();        //前比カラム
        dcPricePr.DefaultValue = 0;                     //デフォルト値を設定
        dcPricePr.ColumnName = "前比";                  //カラムの名前
        dcPricePr.DataType = typeof(decimal);           //データ型を設定
        dcPricePr.Unique = false;                       //ユニークを設定しない
        dtKabu.Columns.Add(dcPricePr);                  //テーブルにカラムを加える

        // Binding comes before the column loops below because the grid only gets its five columns
        // from the bound table, and those loops index columns 3 and 4.
        tdnetGridView.DataSource = dtKabu;     //ウィンドウにテーブルを表示する
        // Clone copies the columns but no rows, so resultTable starts empty with the same schema.
        resultTable = dtKabu.Clone();          //新しくインスタンスを複製して各スレッド毎に用意する

        //各カラムを読み取り専用にする
        for (int i = 0; i < tdnetGridView.ColumnCount; i++) tdnetGridView.Columns[i].ReadOnly = true;

        //右寄せする
        for (int i = 3; i < tdnetGridView.ColumnCount; i++) tdnetGridView.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

        //3,4列目の小数点以下を2桁表示する
        tdnetGridView.Columns[3].DefaultCellStyle.Format = "N2";
        // N2 shows two decimals with group separators, e.g. 1234.5 is shown as 1,234.50.
        tdnetGridView.Columns[4].DefaultCellStyle.Format = "N2";

        //ページ数を初期化する
        SetTotalPages(0);
    }

    public string GetQuery()
    {
        return query;
    }

    private void SetQuery(string value)
    {
        query = value;
    }

    public int GetTotalPages()
    {
        return totalPages;
    }

    private void SetTotalPages(int value)
    {
        totalPages = value;
    }

    // テキストボックスでエンターキーが押された場合の処理
    private void dateBox_KeyDown(object sender, KeyEventArgs e)
    {
        // While a search runs the button is disabled, so Enter is ignored until the completion
        // code enables it again.
        if (searchButton.Enabled == false)
            return;

        if (e.KeyCode == Keys.Return)
        {
            searchButton_Click(sender, e);
        }
    }


    /// <summary>
    /// ボタンクリック時のイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void searchButton_Click(object sender, EventArgs e)
    {
        //検索ボタンを押せないようにする
        searchButton.Enabled = false;

        //検索中はグリッドを操作できないようにする
        tdnetGridView.Enabled = false;

        // Both tables and the page count are reset before the first request so rows from an
        // earlier search do not mix in.
        resultTable.Clear();
        dtKabu.Clear();
        SetTotalPages(0);

        statusLabel.Text = "お待ちください・・";

        // UrlEncode turns, for example, "a b/1" into "a+b%2F1" before it replaces the placeholder.
        SetQuery(firstPageUrl.Replace("date_str", UrlEncode(dateBox.Text, Encoding.UTF8)));

        // The continuation runs after ParsePage has returned, so totalPages has already been set
        // from the first page when LoadRemainingPages reads it.
        var dTask = LoadPage(GetQuery());
        dTask.ContinueWith(prevTask =>
        {
            LoadRemainingPages(prevTask);
        });

    }

    // Webページをストリームとして非同期で返す
    internal static Task<Stream> DownloadDataTaskAsync(Uri address)
    {
        // 非同期の終了をマークするタスク
        var tcs = new TaskCompletionSource<Stream>();
        // A new WebClient for each call, because one WebClient handles one operation at a time and
        // the page downloads overlap.
        var wc = new WebClient();

        // 非同期が終了したときのハンドラを登録する。失敗したらタスクも失敗 (args.Error) で終える
        wc.OpenReadCompleted += (sender, args) =>
        {
            // The completion event carries either an error or the response stream. The task is
            // faulted or completed to match, which is what ParsePage checks.
            if (args.Error != null)
                tcs.SetException(args.Error);
            else
                tcs.SetResult(args.Result);
        };

        // 非同期のリクエストを発行する
        wc.OpenReadAsync(address);
        // The returned task completes when OpenReadCompleted fires, not when this method returns.
        return tcs.Task;
    }

    private Task<bool> LoadPage(string url)
    {
        if (url == string.Empty)
            return new Task<bool>(() => false);

        try
        {
            // 非同期 Webリクエスト 
            Task<Stream> dTask = DownloadDataTaskAsync(new Uri(url));

            // ページの内容(データ)を見つけたら、GetPageData()を呼ぶ
            return dTask.ContinueWith<bool>(ParsePage);
        }
        catch (AggregateException)
        {
            return new Task<bool>(() => false);
        }
    }

    // ページの内容(実データ)が見つかったら
    private void GetPageData(Stream receiveStream)
    {
        // Parsing is serialized on resultTable because pages 2 and up finish concurrently and
        // DataTable does not support concurrent writers. totalPages is also written inside this
        // lock.
        Monitor.Enter(resultTable);
        try
        {
            using (StreamReader sr = new StreamReader(receiveStream, Encoding.UTF8))
            using (MarkupCleaner htmlReader = new MarkupCleaner())
            {
                htmlReader.SetInputStream(sr);
                // The reader is moved past the first line of the response before XDocument.Load
                // pulls text through htmlReader.
                sr.ReadLine();
                htmlReader.SetDocType("HTML");
                htmlReader.SetParseMode(ParseMode.Html);

                // データの詳細を取得する
                System.Xml.Linq.XDocument doc = XDocument.Load(htmlReader);

                // Every div element, in document order. The first one is taken to hold the result
                // cells.
                List<System.Xml.Linq.XElement> searchResult = doc.Descendants("div")
                                                                    .ToList();

                if (searchResult.Count < 1)
                {
                    // 該当銘柄がないとき
                    return;
                }

                //データの詳細を取得する
                DataColumn dcCode = resultTable.Columns[0];
                DataColumn dcItem = resultTable.Columns[1];
                DataColumn dcDt = resultTable.Columns[2];
                DataColumn dcpCell = resultTable.Columns[3];
                DataColumn dcrCell = resultTable.Columns[4];

                // 1ページ毎にコード、時間、株価、前比、時価、PER、売買代金を抜き出しデータテーブルに貯める
                List<System.Xml.Linq.XElement> searchRslt = searchResult[0].Descendants("td").ToList();
                // Fewer than seven td cells cannot fill one row, so the page adds nothing and the
                // page count is not read.
                if (searchRslt.Count < 7)
                {
                    // 該当銘柄がないとき
                    return;
                }

                // Each result row spans seven td cells. Cells +0 to +2 are code, name and time, +4
                // is the price and +5 the change; +3 and +6 are skipped. With 23 cells, rows start
                // at 0, 7 and 14 and the last two cells are ignored.
                for (int index = 0; index + 6 < searchRslt.Count; index += 7)
                {
                    DataRow row = resultTable.NewRow();
                    row.BeginEdit();
                    row.SetField(dcCode, searchRslt[index].Value.Replace(" ", string.Empty));                           // コード
                    row.SetField(dcItem, searchRslt[index + 1].Value.Replace(" ", string.Empty));                       // 銘柄
                    row.SetField(dcDt, searchRslt[index + 2].Value.Replace(" ", string.Empty));                         // 時間
                    // Spaces are stripped first. Text that IsNumeric rejects, such as a dash, is
                    // stored as 0.
                    row.SetField(dcpCell, (Information.IsNumeric(searchRslt[index + 4].Value.Replace(" ", string.Empty)) == true) ? Convert.ToDecimal(searchRslt[index + 4].Value.Replace(" ", string.Empty)) : 0); // 株価
                    row.SetField(dcrCell, (Information.IsNumeric(searchRslt[index + 5].Value.Replace(" ", string.Empty)) == true) ? Convert.ToDecimal(searchRslt[index + 5].Value.Replace(" ", string.Empty)) : 0); // 前比
                    row.EndEdit();
                    resultTable.Rows.Add(row);
                }

                // 次ページ分の求める銘柄数のWebページがあるか
                List<System.Xml.Linq.XElement> searchPage = doc.Descendants("div")
                                                                .ToList();

                // The page counter is read from the fifth div, e.g. "1 / 5" splits on '/' and the
                // last piece " 5" gives 5, since Convert.ToInt32 accepts surrounding whitespace.
                // With fewer than five divs totalPages keeps its value.
                if (searchPage.Count < 5)
                {
                    // 要素数が取得出来なくなったら、終了
                    return;
                }

                // ①ｘx銘柄 1 / 5　→　②５ページ　→　「/」の後の「５」　だけ取り出
                string[] charArr = searchPage[4].Value.Split('/');
                // Convert.ToInt32 throws if the text after the last '/' is not a number. That case
                // is handled by the catch below as an error.
                SetTotalPages(Convert.ToInt32(charArr.Last()));
            }
        }
        catch (Exception ex)
        {
            // This runs on a worker thread, so the message and control updates are posted to the
            // UI thread. Only the search button is enabled again here.
            this.BeginInvoke((Action)(() =>
            {
                //メッセージを表示する
                MessageBox.Show(
                        "エラー！\nTDnetデータが取得できませんでした。\n・" + ex.Message,
                        "ネットに接続されていないか、HPがアクセスを拒否している可能性があります。",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

                statusLabel.Text = "エラー中断";
                searchButton.Enabled = true;
            }));
        }
        finally
        {
            // Released in finally so that a page that throws does not block the other pages
            // waiting to parse.
            Monitor.Exit(resultTable);
        }
    }

    private void DataProvider_Shown(object sender, EventArgs e)
    {
        // Places the window at its owner's top-left corner, so the form must be shown with an
        // Owner set.
        this.SetDesktopLocation(this.Owner.Location.X, this.Owner.Location.Y);
    }

    /// <summary>
    /// Encodes the bytes of str. A space becomes '+', ASCII letters and digits are kept, and every
    /// other byte becomes %XX in upper-case hex. A multibyte character therefore gives one %XX per
    /// UTF-8 byte, e.g. "a-b" becomes "a%2Db".
    /// </summary>
    string UrlEncode(string str, Encoding coding)
    {
        StringBuilder stb = new StringBuilder();
        byte[] data = coding.GetBytes(str);
        foreach (byte bdata in data)
        {
            if (bdata == 0x20)      //半角空白
                stb.Append('+');
            else if (('0' <= bdata && bdata <= '9') ||      //数値
                        ('A' <= bdata && bdata <= 'Z') ||   //大文字英字
                        ('a' <= bdata && bdata <= 'z'))     //小文字英字
                stb.Append((char)bdata);
            else
                stb.Append("%" + bdata.ToString("X2"));
        }
        return stb.ToString();
    }

    /// <summary>
    /// This is the path that disposes the form: base.Dispose(true) calls Form's own disposal
    /// directly, because the override below only hides the window.
    /// </summary>
    public void DisposeComponents()
    {
        if (components != null)
            components.Dispose();
        base.Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void DataProvider_Load(object sender, EventArgs e)
    {
        // Double-buffered user painting with repaint on resize, which reduces flicker while the
        // grid is redrawn.
        SetStyle(ControlStyles.ResizeRedraw, true);
        SetStyle(ControlStyles.DoubleBuffer, true);
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
    }


    private void chartMenuItem_Click(object sender, EventArgs e)
    {
        // The codes that were collected into AppHost.SelectedCodes when the menu opened are still
        // there when this handler runs.
        new AppHost().ShowChart();
    }

    private void tdnetGridView_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
    {
        DataGridView dgv = (DataGridView)sender;
        if (AppHost.SelectedCodes == null)
        {
            AppHost.SelectedCodes = new List<string>();
        }

        // Cleared on every menu request so that only the current selection is kept.
        AppHost.SelectedCodes.Clear();

        //選択されている行のコードを集める
        if (dgv.Rows[e.RowIndex].Cells["コード"].Value.ToString() != string.Empty)
        {
            // The clicked row must have a code, but the codes are taken from every selected row,
            // not only the clicked one. With no code, no menu is shown.
            for (int i = 0; i < dgv.SelectedRows.Count; i++)
                AppHost.SelectedCodes.Add(dgv.SelectedRows[i].Cells["コード"].Value.ToString());

            e.ContextMenuStrip = cmsTdChangePrice;
        }

        //再描画する
        dgv.Invalidate();
    }

    // Mono の DataGridView は RowContextMenuStripNeeded を起こさないので、右クリックで起こしてメニューを出す
    private void tdnetGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        // Type.GetType("Mono.Runtime") is non-null only when running on Mono, so on .NET the
        // grid's own event is used instead.
        if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && Type.GetType("Mono.Runtime") != null)
        {
            DataGridViewRowContextMenuStripNeededEventArgs args = new DataGridViewRowContextMenuStripNeededEventArgs(e.RowIndex);
            tdnetGridView_RowContextMenuStripNeeded(sender, args);
            if (args.ContextMenuStrip != null)
                args.ContextMenuStrip.Show(Cursor.Position);
        }
    }

    #region コンポーネントデザイナで生成されたコード
    /// <summary>
    /// Closing the form only hides it, so the same instance and its rows stay alive and can be
    /// shown again; DisposeComponents does the real disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        this.Visible = false;
    }


    /// <summary>
    /// Lays out the date box and search button in a fixed top panel, the grid above a fixed status
    /// strip, and the chart context menu, and wires all event handlers.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataProvider));
        this.dateBox = new TextBox();
        this.searchButton = new Button();
        this.splitContainer1 = new System.Windows.Forms.SplitContainer();
        this.splitContainer2 = new System.Windows.Forms.SplitContainer();
        this.tdnetGridView = new System.Windows.Forms.DataGridView();
        this.statusStrip1 = new System.Windows.Forms.StatusStrip();
        this.statusLabel = new ToolStripStatusLabel();
        this.cmsTdChangePrice = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.chartMenuItem = new ToolStripMenuItem();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
        this.splitContainer1.Panel1.SuspendLayout();
        this.splitContainer1.Panel2.SuspendLayout();
        this.splitContainer1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
        this.splitContainer2.Panel1.SuspendLayout();
        this.splitContainer2.Panel2.SuspendLayout();
        this.splitContainer2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.tdnetGridView)).BeginInit();
        this.statusStrip1.SuspendLayout();
        this.cmsTdChangePrice.SuspendLayout();
        this.SuspendLayout();
        // 
        // dateBox
        //
        this.dateBox.Font = new System.Drawing.Font("MS PGothic", 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
        this.dateBox.Location = new System.Drawing.Point(7, 8);
        this.dateBox.Name = "dateBox";
        this.dateBox.Size = new System.Drawing.Size(189, 22);
        this.dateBox.TabIndex = 1;
        this.dateBox.KeyDown += new KeyEventHandler(this.dateBox_KeyDown);
        // 
        // searchButton
        // 
        this.searchButton.Location = new System.Drawing.Point(209, 8);
        this.searchButton.Name = "button1";
        this.searchButton.Size = new System.Drawing.Size(67, 22);
        this.searchButton.TabIndex = 2;
        this.searchButton.Text = "検索";
        this.searchButton.UseVisualStyleBackColor = true;
        this.searchButton.Click += new EventHandler(this.searchButton_Click);
        // 
        // splitContainer1
        // 
        this.splitContainer1.Dock = DockStyle.Fill;
        this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
        this.splitContainer1.IsSplitterFixed = true;
        this.splitContainer1.Location = new System.Drawing.Point(0, 0);
        this.splitContainer1.Name = "splitContainer1";
        this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // splitContainer1.Panel1
        //
        this.splitContainer1.Panel1.Controls.Add(this.dateBox);
        this.splitContainer1.Panel1.Controls.Add(this.searchButton);
        // 
        // splitContainer1.Panel2
        // 
        this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
        this.splitContainer1.Size = new System.Drawing.Size(292, 266);
        this.splitContainer1.SplitterDistance = 36;
        this.splitContainer1.TabIndex = 3;
        // 
        // splitContainer2
        // 
        this.splitContainer2.Dock = DockStyle.Fill;
        this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
        this.splitContainer2.IsSplitterFixed = true;
        this.splitContainer2.Location = new System.Drawing.Point(0, 0);
        this.splitContainer2.Name = "splitContainer2";
        this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // splitContainer2.Panel1
        // 
        this.splitContainer2.Panel1.Controls.Add(this.tdnetGridView);
        // 
        // splitContainer2.Panel2
        // 
        this.splitContainer2.Panel2.Controls.Add(this.statusStrip1);
        this.splitContainer2.Size = new System.Drawing.Size(292, 226);
        this.splitContainer2.SplitterDistance = 197;
        this.splitContainer2.TabIndex = 1;
        // 
        // tdnetGridView
        // 
        this.tdnetGridView.AllowUserToAddRows = false;
        this.tdnetGridView.AllowUserToDeleteRows = false;
        this.tdnetGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
        this.tdnetGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.tdnetGridView.Dock = DockStyle.Fill;
        this.tdnetGridView.Location = new System.Drawing.Point(0, 0);
        this.tdnetGridView.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
        this.tdnetGridView.Name = "tdnetGridView";
        this.tdnetGridView.RowHeadersVisible = false;
        this.tdnetGridView.RowTemplate.Height = 21;
        this.tdnetGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.tdnetGridView.Size = new System.Drawing.Size(292, 197);
        this.tdnetGridView.TabIndex = 1;
        this.tdnetGridView.RowContextMenuStripNeeded += new DataGridViewRowContextMenuStripNeededEventHandler(this.tdnetGridView_RowContextMenuStripNeeded);
        this.tdnetGridView.CellMouseClick += new DataGridViewCellMouseEventHandler(this.tdnetGridView_CellMouseClick);
        // 
        // statusStrip1
        // 
        this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.statusLabel});
        this.statusStrip1.Location = new System.Drawing.Point(0, 3);
        this.statusStrip1.Name = "statusStrip1";
        this.statusStrip1.Size = new System.Drawing.Size(292, 22);
        this.statusStrip1.TabIndex = 0;
        this.statusStrip1.Text = "statusStrip1";
        // 
        // statusLabel
        // 
        this.statusLabel.Name = "toolStripStatusLabel1";
        this.statusLabel.Size = new System.Drawing.Size(0, 17);
        // 
        // cmsTdChangePrice
        // 
        this.cmsTdChangePrice.Items.AddRange(new ToolStripItem[] {
                this.chartMenuItem});
        this.cmsTdChangePrice.Name = "cmsTdChangePrice";
        this.cmsTdChangePrice.Size = new System.Drawing.Size(119, 26);
        // 
        // chartMenuItem
        // 
        this.chartMenuItem.Name = "toolStripMenuItem1";
        this.chartMenuItem.Size = new System.Drawing.Size(118, 22);
        this.chartMenuItem.Text = "株価チャート";
        this.chartMenuItem.Click += new EventHandler(this.chartMenuItem_Click);
        // 
        // DataProvider
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(292, 266);
        this.Controls.Add(this.splitContainer1);
        this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
        this.MinimumSize = new System.Drawing.Size(300, 300);
        this.Name = "DataProvider";
        this.ShowInTaskbar = false;
        this.Text = "Kabu";
        this.Load += new EventHandler(this.DataProvider_Load);
        this.Shown += new EventHandler(this.DataProvider_Shown);
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel1.PerformLayout();
        this.splitContainer1.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
        this.splitContainer1.ResumeLayout(false);
        this.splitContainer2.Panel1.ResumeLayout(false);
        this.splitContainer2.Panel2.ResumeLayout(false);
        this.splitContainer2.Panel2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
        this.splitContainer2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.tdnetGridView)).EndInit();
        this.statusStrip1.ResumeLayout(false);
        this.statusStrip1.PerformLayout();
        this.cmsTdChangePrice.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Always returns true. A faulted download skips parsing, because reading Result on a faulted
    /// task would throw.
    /// </summary>
    private bool ParsePage(Task<Stream> dTask)
    {
        if ((dTask).Exception == null)
            GetPageData(dTask.Result);
        return true;
    }

    private void LoadRemainingPages(Task<bool> dTask)
    {
        // True whenever the first page's continuation ran, including when that download failed.
        if (dTask.Result == true)
        {
            // 更に高速化(1)
            // 同期するタスクのリストを初期化する
            SynchronizedCollection<Task<bool>> taskList = new SynchronizedCollection<Task<bool>>();

            //2ページ目以上の分のタスクリストを生成し、そのタスクリストを実施し、終了を同期する。

            SetQuery(searchPageUrl.Replace("date_str", UrlEncode(dateBox.Text, Encoding.UTF8)));

            // 更に高速化(2)
            // 　総ページ数分並列化処理する
            // 2ページ目以降を処理する
            Parallel.For(2, GetTotalPages() + 1, page =>
            {
                // Parallel.For covers pages 2 through totalPages inclusive, e.g. 5 gives pages 2,
                // 3, 4 and 5. Each iteration only starts a download and stores its continuation in
                // the SynchronizedCollection, which accepts adds from parallel iterations; the
                // parsing happens later under the lock.
                string pageUrl = GetQuery() + "&page=" + page;

                // WebResponse の取得
                var tsk = DownloadDataTaskAsync(new Uri(pageUrl));

                // ページの内容(データ)を見つけたとき
                taskList.Add(tsk.ContinueWith(tskcc =>
                {
                    // tsk and tskcc are the same task here.
                    ParsePage(tsk);
                    return true;
                }));
            });

            // リストの終了条件
            if (taskList.Count() == 0)
            {
                // No further pages, such as a page count of 0 or 1, so the search is finished
                // directly on the UI thread.
                this.BeginInvoke((Action)EndSearch);
                return;
            }

            // 全部終わったら、ここで同期
            Task.Factory.ContinueWhenAll(taskList.ToArray(), tt =>
            {
                // 親スレッドで実行する (あとかたづけ)
                this.BeginInvoke((Action)(() =>
                {
                    // メインスレッドで実行する
                    statusLabel.Text = "LinkAreaで指定したリンク先データの取得が完了";

                    //検索ボタンを押せるようにする
                    tdnetGridView.Enabled = true;
                    searchButton.Enabled = true;

                    //銘柄順で並べ替えた状態でアウトする
                    DataView dv = new DataView(resultTable);
                    // Sorts by the code text. ToTable gives a detached copy, so clearing
                    // resultTable at the next search leaves the displayed rows untouched.
                    dv.Sort = "コード";
                    tdnetGridView.DataSource = dv.ToTable();
                }));
            }
            );
        }
    }

    /// <summary>
    /// Does the same completion work as the ContinueWhenAll callback, for searches with no pages
    /// after the first.
    /// </summary>
    private void EndSearch()
    {
        statusLabel.Text = "LinkAreaで指定したリンク先データの取得が完了";

        //検索ボタンを押せるようにする
        tdnetGridView.Enabled = true;
        searchButton.Enabled = true;

        //銘柄順で並べ替えた状態でアウトする
        DataView dv = new DataView(resultTable);
        dv.Sort = "コード";
        tdnetGridView.DataSource = dv.ToTable();
    }
}
