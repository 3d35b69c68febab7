/*
 * Refreshes the selected tab's stocks: each code starts two downloads, each page is parsed into
 * XML, and its th/td pairs are copied onto Kabu properties by reflection. Results are written back
 * on the UI thread through BeginInvoke. A timer tick is skipped while the updating flag is set,
 * and StopUpdate swaps the cancellation source so that late results of a stopped run are dropped.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.VisualBasic;
using RealKabu;

public sealed partial class MainForm
{
    #region 株価の更新
    // 表示中のタブの全銘柄の株価ページと貸借残高ページを取得する
    private void UpdateKabu()
    {
        updating = true;
        this.stopWatch.Restart();
        // The token is captured now, so after StopUpdate replaces the source, this run still sees
        // its own cancelled token.
        CancellationToken token = cancelSource.Token;
        // Fixed here, so switching tabs mid-run still writes results into this tab's list.
        BindingList<Kabu> list = this.CurrentList();
        User.Settings settings = AppHost.Store.GetSettings();

        Task[] tasks = list.Select(kabu =>
        {
            Task<XDocument> quote = LoadPageAsync(settings.Url + kabu.コード);
            Task<XDocument> lending = LoadPageAsync(settings.Url4 + kabu.コード);
            // Runs once both downloads end, failed or not; SetFields skips failed pages and
            // applies the lending page last, so its values win.
            return Task.Factory.ContinueWhenAll(new Task[] { quote, lending }, done =>
            {
                // Kabu は構造体なので、値を入れたコピーをリストに書き戻す
                Kabu updated = SetFields(SetFields(kabu, quote), lending);
                this.BeginInvoke((Action)(() =>
                {
                    // Every row with the same code gets the result, so duplicate codes all update.
                    for (int index = 0; !token.IsCancellationRequested && index < list.Count; index++)
                    {
                        if (list[index].コード == updated.コード)
                        {
                            list[index] = updated;
                        }
                    }
                }));
            });
        }).ToArray();

        // With an empty list this fires at once and reports a near-zero time.
        Task.WhenAll(tasks).ContinueWith(done => this.BeginInvoke((Action)(() =>
        {
            if (!token.IsCancellationRequested)
            {
                this.stopWatch.Stop();
                updating = false;
                this.toolStripStatusLabel1.Text = string.Format("更新時間 {0:0.00}秒 ({1:HH:mm:ss})", this.stopWatch.Elapsed.TotalSeconds, DateTime.Now);
            }
        })));
    }

    // ページを取得し、文字コードを判定して XML にする
    private static Task<XDocument> LoadPageAsync(string url)
    {
        // A failed download makes download.Result throw, faulting this task, which SetFields then
        // ignores.
        return DataProvider.DownloadDataTaskAsync(new Uri(url)).ContinueWith(download =>
        {
            using (EncodingDetectingReader reader = new EncodingDetectingReader(download.Result, Encoding.UTF8))
            using (MarkupCleaner htmlReader = new MarkupCleaner())
            {
                htmlReader.SetInputStream(reader);
                htmlReader.SetDocType("HTML");
                htmlReader.SetParseMode(ParseMode.Html);
                return XDocument.Load(htmlReader);
            }
        });
    }

    // ページの th (Kabu のメンバー名) に続く td の値を入れる。取得できなかったページは飛ばす
    private static Kabu SetFields(Kabu kabu, Task<XDocument> page)
    {
        if (page.Status != TaskStatus.RanToCompletion)
        {
            return kabu;
        }

        // Boxed so PropertyInfo.SetValue changes one shared copy; setting on the struct directly
        // would change only a temporary.
        object boxed = kabu;
        foreach (XElement th in page.Result.Descendants("th"))
        {
            // The trimmed header must equal a public Kabu property name exactly; other headers are
            // skipped.
            PropertyInfo member = typeof(Kabu).GetProperty(th.Value.Trim());
            XElement td = th.ElementsAfterSelf("td").FirstOrDefault();
            if (member != null && td != null)
            {
                // 数値の項目は桁区切りを除き、数値でなければ 0
                string value = td.Value.Trim();
                string number = value.Replace(",", string.Empty);
                // For example, "1,234" becomes 1234m and "-" becomes 0m, while non-decimal members
                // get the trimmed text.
                member.SetValue(boxed, member.PropertyType == typeof(decimal) ? (object)(Information.IsNumeric(number) ? Convert.ToDecimal(number) : 0m) : value);
            }
        }
        return (Kabu)boxed;
    }

    // 実行中の更新を終わらせる
    private void StopUpdate()
    {
        cancelSource.Cancel();
        // Downloads already started are not given the token and keep running; only their writes
        // are dropped.
        cancelSource = new CancellationTokenSource();
        updating = false;
        this.toolStripStatusLabel1.Text = "更新停止";
    }
    #endregion

    #region イベント関連のメソッド
    private void updateTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        if (!updating)
        {
            this.UpdateKabu();
        }
    }

    // 更新を始める: タイマーと、すぐに一回
    private void StartUpdate()
    {
        updateTimer.Start();
        this.UpdateKabu();
    }

    // 更新の停止と開始。チェックが付いている間は止めておく
    private void toolStripButton2_Click(object sender, EventArgs e)
    {
        this.toolStripButton2.Checked = !this.toolStripButton2.Checked;
        this.toolStripButton2.Text = this.toolStripButton2.Checked ? "開始" : "停止";
        if (this.toolStripButton2.Checked)
        {
            updateTimer.Stop();
            this.StopUpdate();
        }
        else
        {
            this.StartUpdate();
        }
    }
    #endregion
}
