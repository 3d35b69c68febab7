/*
 * Adds three codes and shows the form, then waits until the status label starts with 更新時間. It then
 * checks rows filled from the stub server's detail page and its Shift_JIS page.
 */
using System.Linq;
using System.Windows.Forms;
using RealKabu;
using Xunit;

public class QuoteUpdateTest
{
    // 表示されるとすぐに、株価ページと貸借残高ページ (Shift_JIS) から行が埋まる (ジョブ 3)
    [Fact]
    public void ShowingTheWindowFillsRowsFromBothPages()
    {
        StubServer server = Ui.Server();
        using (MainForm form = Ui.FreshForm())
        {
            foreach (string code in new[] { "7203", "9434", "9999" })
            {
                Ui.List(form).Add(new Kabu { コード = code });
            }
            form.Show();
            ToolStripStatusLabel status = Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1");
            Ui.WaitFor(() => status.Text.StartsWith("更新時間"));

            // The rows keep the order in which the codes were added. The last code, 9999, gets no
            // rows from the stub, so its Kabu must equal one that holds only the code.
            Kabu toyota = Ui.List(form)[0];
            Assert.Equal("トヨタ自動車", toyota.銘柄);
            // 現在値 stays text with its thousands separator, while 出来高 and the balances become
            // decimals.
            Assert.Equal("2,875", toyota.現在値);
            Assert.Equal(21530700m, toyota.出来高);
            Assert.Equal(6501900m, toyota.融資残高);
            Assert.Equal("2026/12/11", toyota.貸借取引申込日);

            // 数値でない値は 0
            Kabu softbank = Ui.List(form)[1];
            Assert.Equal(0m, softbank.始値);
            Assert.Equal(217m, softbank.前日値);

            // 知らないコードはコードだけ
            Assert.Equal(new Kabu { コード = "9999" }, Ui.List(form)[2]);
            form.Close();
        }
        server.Stop();
    }
}
