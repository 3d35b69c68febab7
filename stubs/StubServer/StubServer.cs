// スタブ: プログラムが読むサイト (株価、貸借残高、適時開示の検索) の代わりをする HTTP サーバーです。
// プロキシとして 127.0.0.1 で要求を受け、ページはすべてデータファイル (stocks.tsv) と要求から作ります。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class StubServer
{
    // 適時開示の検索結果の 1 ページの件数
    public const int PageSize = 3;

    private readonly TcpListener listener;
    private readonly string[] header;
    private readonly List<string[]> stocks;

    public StubServer(string dataFile, int port)
    {
        string[] lines = File.ReadAllLines(dataFile, Encoding.UTF8);
        this.header = lines[0].Split('\t');
        this.stocks = lines.Skip(1).Where(line => line.Length > 0).Select(line => line.Split('\t')).ToList();
        this.listener = new TcpListener(IPAddress.Loopback, port);
    }

    public int Port
    {
        get { return ((IPEndPoint)this.listener.LocalEndpoint).Port; }
    }

    public static void Main(string[] args)
    {
        StubServer server = new StubServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stocks.tsv"), int.Parse(args[0]));
        server.Start();
        Console.WriteLine("http://127.0.0.1:" + server.Port);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        this.listener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    TcpClient client = this.listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(state => this.Answer(client));
                }
            }
            catch (SocketException)
            {
                // Stop で待ち受けが閉じられた
            }
        }) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        this.listener.Stop();
    }

    private void Answer(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
            string host = null;
            for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
            {
                if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
                {
                    host = line.Substring(5).Trim();
                }
            }

            string status = "404 Not Found";
            Encoding encoding = Encoding.UTF8;
            string body = "<html><body>Not Found</body></html>";
            Uri address;
            if (request.Length > 1 && (Uri.TryCreate(request[1], UriKind.Absolute, out address) || Uri.TryCreate("http://" + host + request[1], UriKind.Absolute, out address)))
            {
                Dictionary<string, string> query = ParseQuery(address.Query);
                string code;
                query.TryGetValue("code", out code);
                switch (address.AbsolutePath)
                {
                    case "/stocks/detail/":
                        status = "200 OK";
                        body = this.FieldsPage(code, 1, 14, "<meta charset=\"UTF-8\">");
                        break;
                    case "/de/stock/data.php":
                        status = "200 OK";
                        encoding = Encoding.GetEncoding("Shift_JIS");
                        body = this.FieldsPage(code, 15, 19, "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=Shift_JIS\">");
                        break;
                    case "/":
                    case "/search/search.php":
                        string date;
                        string page;
                        query.TryGetValue("date", out date);
                        status = "200 OK";
                        body = this.SearchPage(date, query.TryGetValue("page", out page) ? int.Parse(page) : 1);
                        break;
                }
            }

            byte[] content = encoding.GetBytes(body);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/html; charset=" + encoding.WebName + "\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(content, 0, content.Length);
        }
    }

    private static Dictionary<string, string> ParseQuery(string query)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        foreach (string pair in query.TrimStart('?').Split('&'))
        {
            int equals = pair.IndexOf('=');
            if (equals > 0)
            {
                values[pair.Substring(0, equals)] = Uri.UnescapeDataString(pair.Substring(equals + 1).Replace('+', ' '));
            }
        }
        return values;
    }

    // 項目名の th と値の td が並ぶページ。知らないコードなら項目はない
    private string FieldsPage(string code, int first, int last, string meta)
    {
        StringBuilder page = new StringBuilder("<!DOCTYPE html>\n<html><head>" + meta + "<title>" + Escape(code) + "</title></head><body><table>\n");
        string[] stock = this.stocks.FirstOrDefault(columns => columns[0] == code);
        for (int index = first; stock != null && index <= last; index++)
        {
            page.AppendFormat("<tr><th>{0}</th><td>{1}</td></tr>\n", this.header[index], Escape(stock[index]));
        }
        return page.Append("</table></body></html>\n").ToString();
    }

    // その日の開示をコード順に PageSize 件ずつ: 最初の div に結果の表、5 番目の div に「ページ / 総ページ数」
    private string SearchPage(string date, int page)
    {
        int dateColumn = Array.IndexOf(this.header, "開示日");
        List<string[]> found = this.stocks.Where(columns => columns[dateColumn] == date).OrderBy(columns => columns[0], StringComparer.Ordinal).ToList();
        int totalPages = (found.Count + PageSize - 1) / PageSize;

        StringBuilder html = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"UTF-8\"><title>" + Escape(date) + "</title></head><body>\n<div><table>\n");
        foreach (string[] stock in found.Skip((page - 1) * PageSize).Take(PageSize))
        {
            decimal change = decimal.Parse(this.Column(stock, "前日比"), NumberStyles.Number, CultureInfo.InvariantCulture);
            decimal previous = decimal.Parse(this.Column(stock, "前日値"), NumberStyles.Number, CultureInfo.InvariantCulture);
            html.Append("<tr>");
            foreach (string cell in new[] { stock[0], this.Column(stock, "銘柄"), this.Column(stock, "開示時刻"), this.Column(stock, "表題"), this.Column(stock, "現在値"), this.Column(stock, "前日比"), (change / previous * 100).ToString("+0.00;-0.00", CultureInfo.InvariantCulture) + "%" })
            {
                html.Append("<td>" + Escape(cell) + "</td>");
            }
            html.Append("</tr>\n");
        }
        html.Append("</table></div>\n<div>開示一覧</div>\n<div>" + Escape(date) + "</div>\n<div>" + found.Count + "件</div>\n");
        return html.Append("<div>" + page + " / " + totalPages + "</div>\n</body></html>\n").ToString();
    }

    // WebUtility.HtmlEncode は日本語を数値参照にするので、記号だけを置き換える
    private static string Escape(string text)
    {
        return (text ?? string.Empty).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
    }

    private string Column(string[] stock, string name)
    {
        return stock[Array.IndexOf(this.header, name)];
    }
}
