/*
 * Opens the search window from the main form, searches a date against the stub server and checks
 * the rows collected from every page. It also checks the row menu that opens the chart and the
 * reading of a total page count with two digits. A search whose download fails must still end with
 * no rows.
 */
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

public class SearchTest
{
    // 主窓のボタンで開いた検索窓で日付を検索し、結果の一覧を返す
    private static DataTable Search(MainForm form, string date)
    {
        // The button creates dataProvider, the same window whose size FormClosing saves.
        Ui.Get<ToolStripButton>(form, "toolStripButton3").PerformClick();
        DataProvider search = Ui.Get<DataProvider>(form, "dataProvider");
        Ui.Get<TextBox>(search, "dateBox").Text = date;
        Button button = Ui.Get<Button>(search, "searchButton");
        button.PerformClick();
        // The search runs in the background, and the button being enabled again marks its end.
        Ui.WaitFor(() => button.Enabled);
        Assert.EndsWith("完了", Ui.Get<ToolStripStatusLabel>(search, "statusLabel").Text);
        return (DataTable)Ui.Get<DataGridView>(search, "tdnetGridView").DataSource;
    }

    // 全ページの開示がコード順に並ぶ (ジョブ 8)、行のメニューでチャートが開く (ジョブ 9)
    [Fact]
    public void SearchListsEveryPageSortedAndOpensTheChart()
    {
        StubServer server = Ui.Server();
        using (MainForm form = Ui.FreshForm())
        {
            form.Show();
            DataTable found = Search(form, "2026-12-11");
            // The stub serves PageSize = 3 rows per page, so five codes can only appear if the
            // second page was fetched as well.
            Assert.Equal(new[] { "1301", "2914", "4755", "7203", "8306" }, found.Rows.Cast<DataRow>().Select(row => (string)row["コード"]));
            Assert.Equal("トヨタ自動車", found.Rows[3]["銘柄"]);
            // The stub's fifth and sixth cells are 現在値 and 前日比; here they arrive as decimals.
            Assert.Equal(2875m, found.Rows[3]["株価"]);
            Assert.Equal(-12m, found.Rows[3]["前比"]);

            DataGridView grid = Ui.Get<DataGridView>(Ui.Get<DataProvider>(form, "dataProvider"), "tdnetGridView");
            // Only row 3 is left selected, so the menu item must act on 7203.
            grid.Rows[3].Selected = true;
            grid.Rows[0].Selected = false;
            Ui.Call(grid, "OnCellMouseClick", new DataGridViewCellMouseEventArgs(0, 3, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)));
            ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(Ui.Get<DataProvider>(form, "dataProvider"), "cmsTdChangePrice");
            Assert.True(menu.Visible);
            menu.Items[0].PerformClick();
            Assert.Equal("7203", AppHost.SelectedCodes[0]);
            Assert.True(AppHost.BrowserHost.Visible);
            CancelEventArgs newWindow = new CancelEventArgs();
            // Raising NewWindow on the browser must come back cancelled.
            Ui.Call(Ui.Get<SilentBrowser>(AppHost.BrowserHost, "webBrowser1"), "OnNewWindow", newWindow);
            Assert.True(newWindow.Cancel);
            AppHost.BrowserHost.Close();

            Assert.Empty(Search(form, "2026-12-01").Rows);

            // 10 ページ以上の総ページ数
            DataProvider search = Ui.Get<DataProvider>(form, "dataProvider");
            // The page copies the stub's layout, with the results table in the first div and the
            // page text in the fifth. The expected 12 shows that both digits of "1 / 12" are read.
            Ui.Call(search, "GetPageData", new MemoryStream(Encoding.UTF8.GetBytes("<!DOCTYPE html>\n<html><body><div><table><tr><td>1</td><td>2</td><td>3</td><td>4</td><td>5</td><td>6</td><td>7</td></tr></table></div><div></div><div></div><div></div><div>1 / 12</div></body></html>")));
            Assert.Equal(12, search.GetTotalPages());
            form.Close();
        }
        server.Stop();
    }

    // 読めない検索は見つかった分で終わり、もう一度検索できる
    [Fact]
    public void FailedDownloadEndsTheSearch()
    {
        StubServer server = Ui.Server();
        // The server is stopped before the search starts, so the download fails. Search must still
        // see the button enabled again and a status ending in 完了.
        server.Stop();
        using (MainForm form = Ui.FreshForm())
        {
            form.Show();
            Assert.Empty(Search(form, "2026-12-11").Rows);
            form.Close();
        }
    }
}
